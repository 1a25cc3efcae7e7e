/*
 * Tag names that the DAShooter scripts look objects up by.
 */
namespace DAShooter
{
    public static class GameTags
    {
        public const string Player = "Player";
    }
}
