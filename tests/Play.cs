// Test helper: a fresh engine, id.net and PlayerPrefs file for each test, driven through the host's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor resets shared state before every
/// test and Dispose undoes its side effects afterwards.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, which Host.Start uses as the PlayerPrefs store and
    /// Dispose deletes.
    /// </summary>
    protected readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Kept so that Dispose can restore the real error stream.
    /// </summary>
    readonly TextWriter error = Console.Error;

    protected Play()
    {
        // Reflection clears Idnet's private static instance field, so no id.net state carries over
        // from an earlier test.
        typeof(Idnet).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Check.CK = Check.OpenPanel = Check.FS = false;
        Check.G = Grap.Fast;
        UnityEngine.Random.InitState(7);
        // The error stream is redirected before Host.Start, so anything written to Console.Error
        // during startup also lands in log.
        Console.SetError(log);
        Host.Start(prefs);
    }

    public void Dispose()
    {
        Console.SetError(error);
        File.Delete(prefs);
    }

    /// <summary>
    /// Each command goes through Host.Run in order, and their outputs are joined into one string.
    /// </summary>
    protected static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));
    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);
    protected static bool Active(string name) => Engine.Objects.Any(g => g.name == name && g.activeInHierarchy);
    /// <summary>
    /// TextMeshProUGUI is tried first, and when it is absent the null falls through to the legacy
    /// UI Text.
    /// </summary>
    protected static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>()?.text ?? Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static MainDataBase Data => MainDataBase.DataBase;
    protected static bool Drawn(string text) => Engine.DrawList.Any(i => i.Text == text);

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run("", "");
    }

    // From the logo to the main menu, saving locally.
    protected static void ToMenu() => Run("wait 3.1", "click LocalSaveBtn");

    protected static void Account(string email, string nickname, string password = "pw") =>
        Idnet.I.Register(email, password, nickname, (user, exception) => { });
}
