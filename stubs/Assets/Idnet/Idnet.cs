// Stand-in for the id.net SDK (a sign-in, leaderboard and achievements service). Its "server" is kept
// in memory for the run, and it opens the project's own IdnetGui windows in the loaded scene. The
// site-lock check (Protection) is a licence check: like any licence server's stand-in, it always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Idnet
{
    public enum GameMode { LocalSave, OnlineSave }
    public enum LeaderboardMode { Today, SevenDays, ThirtyDays, AllTime }

    static Idnet instance;
    public static Idnet I => instance ??= new Idnet();

    public static string AppId = string.Empty;
    public static string SdkVersion = "stand-in";
    public static int ApiCallsCounter;

    public string GameName = "Random Dungeon";
    public string RefererDomain = "localhost";
    public bool IsSponsor;
    public bool IsBlacklisted;
    public GameMode CurrentMode;

    public Action<Exception> ClosedLoginRegister;
    public Exception LoginRegisterException;

    public string LeaderboardTable;
    public int LeaderboardPage = 1;
    public LeaderboardMode LeaderboardModeValue = LeaderboardMode.AllTime;
    public bool TimerLeaderboard;
    public bool ReverseLeaderboard;
    public List<Highscore> Highscores = new List<Highscore>();

    User current = new User();
    User lastSession;
    Action closedCallbacks;
    readonly Dictionary<string, (User user, string password)> accounts = new Dictionary<string, (User, string)>();
    readonly List<Highscore> scores = new List<Highscore>();

    public class User
    {
        // Logged out, Current is a blank user whose fields hold what the login form types.
        public static User Current { get => I.current; set => I.current = value; }
        public static bool LoggedIn() => Current.Pid != null;

        public string Email = string.Empty;
        public string Nickname = string.Empty;
        public string Pid;
        public int BestScore;
        public int CurrentScore;
        public List<PlayerAchievement> Achievements = new List<PlayerAchievement>();

        public void SaveLocally()
        {
            PlayerPrefs.SetString("idnet.email", Email);
            PlayerPrefs.SetString("idnet.nickname", Nickname);
        }
    }

    static IdnetGui Gui => UnityEngine.Object.FindObjectsOfType<IdnetGui>().FirstOrDefault(g => g.Cfsm.ActiveState != null);

    void Show<T>() where T : IdnetGui.GuiState
    {
        ApiCallsCounter++;
        Gui?.Cfsm.SetState<T>();
    }

    void KeepCallback(Action<Exception> callback)
    {
        if (callback != null) closedCallbacks += () => callback(null);
    }

    public void Initialize(string appId) => AppId = appId;

    public void Protection(Action<Exception> callback)
    {
        IsBlacklisted = true;
        callback(null);
    }

    public void DomInjection(string url) => Debug.Log("[Idnet] open " + url);

    public void AutoLogin(Action<User, Exception> callback)
    {
        Show<IdnetGui.AutoLoginState>();
        if (lastSession != null) current = lastSession;
        CloseGui();
        callback(lastSession, lastSession == null ? new Exception("Not logged in") : null);
    }

    public void Login(Action<Exception> callback)
    {
        ClosedLoginRegister = callback;
        Show<IdnetGui.LoginState>();
    }

    public void Register(Action<Exception> callback = null)
    {
        ClosedLoginRegister = callback;
        Show<IdnetGui.RegisterState>();
    }

    public void Login(string email, string password, Action<User, Exception> callback)
    {
        ApiCallsCounter++;
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) Gui?.ApiException(new Exception("Please enter your email and password"));
        else if (!accounts.TryGetValue(email, out var account)) Gui?.ApiException(new Exception("No account with this email"));
        else if (account.password != password) Gui?.ApiException(new Exception("Wrong password"));
        else SignIn(account.user, callback);
    }

    public void Register(string email, string password, string nickname, Action<User, Exception> callback)
    {
        ApiCallsCounter++;
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(nickname)) Gui?.ApiException(new Exception("Please fill in every field"));
        else if (accounts.ContainsKey(email)) Gui?.ApiException(new Exception("This email is already taken"));
        else
        {
            var user = new User { Email = email, Nickname = nickname, Pid = "pid" + (accounts.Count + 1) };
            accounts[email] = (user, password);
            SignIn(user, callback);
        }
    }

    void SignIn(User user, Action<User, Exception> callback)
    {
        current = lastSession = user;
        callback(user, null);
    }

    public void Logout(Action<Exception> callback = null)
    {
        current = new User();
        lastSession = null;
        callback?.Invoke(null);
    }

    public void Profile(Action<Exception> callback)
    {
        KeepCallback(callback);
        if (User.LoggedIn()) Show<IdnetGui.ProfileState>();
        else Show<IdnetGui.LoginState>();
    }

    public void SecretWindow(Action<Exception> callback)
    {
        KeepCallback(callback);
        Show<IdnetGui.SecretState>();
    }

    public void ListAchievements(Action<Exception> callback)
    {
        KeepCallback(callback);
        Show<IdnetGui.ListAchievementsState>();
        using var reader = new StreamReader(typeof(Idnet).Assembly.GetManifestResourceStream("achievements.txt"));
        current.Achievements = reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(line => line.Trim().Split('|'))
            .Select(f => new PlayerAchievement { achievement = f[0], description = f[1], DifficultyValue = Enum.Parse<PlayerAchievement.Difficulty>(f[2]) })
            .ToList();
        (Gui?.Cfsm.ActiveState as IdnetGui.ListAchievementsState)?.AchievementListUpdated(current.Achievements);
    }

    public void Leaderboard(string table, Action<List<Highscore>, Exception> callback = null)
    {
        if (callback != null) closedCallbacks += () => callback(Highscores, null);
        LeaderboardTable = table;
        LeaderboardPage = 1;
        Show<IdnetGui.LeaderboardState>();
        RefreshLeaderboard();
    }

    // Page LeaderboardPage (10 a page) of the table, best first, within the chosen period.
    public void RefreshLeaderboard()
    {
        ApiCallsCounter++;
        var since = new[] { DateTime.Today, DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-30), DateTime.MinValue }[(int)LeaderboardModeValue];
        var rows = scores.Where(s => s.Table == (LeaderboardTable ?? "highscores") && s.Date >= since);
        rows = ReverseLeaderboard ? rows.OrderBy(s => s.Score) : rows.OrderByDescending(s => s.Score);
        Highscores = rows.Skip((LeaderboardPage - 1) * 10).Take(10).ToList();
        (Gui?.Cfsm.ActiveState as IdnetGui.LeaderboardState)?.LeaderboardsUpdated(Highscores);
    }

    public void PostHighscore(int score, string table = null, Action<Highscore, Exception> callback = null)
    {
        ApiCallsCounter++;
        current.CurrentScore = score;
        if (!User.LoggedIn())
        {
            callback?.Invoke(null, new Exception("Not logged in"));
            return;
        }
        var row = new Highscore { Nickname = current.Nickname, Pid = current.Pid, Score = score, Date = DateTime.Now, Table = table ?? "highscores" };
        scores.Add(row);
        current.BestScore = Math.Max(current.BestScore, score);
        callback?.Invoke(row, null);
    }

    public void DeleteAllProgress(Action<Exception> callback)
    {
        scores.RemoveAll(s => s.Pid == current.Pid);
        current.BestScore = 0;
        callback?.Invoke(null);
    }

    // Closes an open window, then answers every pending callback once.
    public void CloseGui()
    {
        var gui = Gui;
        if (gui != null && gui.Cfsm.ActiveType != typeof(IdnetGui.ClosedState)) gui.Cfsm.SetState<IdnetGui.ClosedState>();
        var loginRegister = ClosedLoginRegister;
        var others = closedCallbacks;
        ClosedLoginRegister = null;
        closedCallbacks = null;
        loginRegister?.Invoke(LoginRegisterException);
        others?.Invoke();
    }
}

public class Highscore
{
    public string Nickname;
    public string Pid;
    public string Table;
    public int Score;
    public DateTime Date;
    public string RDate => Date.ToString("yyyy-MM-dd");
}

public class PlayerAchievement
{
    public enum Difficulty { Easy, Medium, Hard, Unknown }

    public string achievement;
    public string description;
    public Difficulty DifficultyValue;
    public bool HasUserUnlocked;
    public Texture IconTexture;

    // The icon is a blank placeholder.
    public void AsyncCache(MonoBehaviour owner) => IconTexture = new Texture2D(64, 64) { name = achievement + " icon" };
}

public class ServerException : Exception
{
    public ServerException(string message) : base(message) { }
}

namespace Playtomic
{
    public class Response
    {
        public bool success;
    }

    public static class LeaderboardsTable
    {
        // Answers the table that the leaderboard last showed.
        public static void GetTableName(Action<string, Response> callback) =>
            callback(Idnet.I.LeaderboardTable, new Response { success = true });
    }
}
