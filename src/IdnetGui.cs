/*
 * Draws an in-game overlay window whose content depends on which nested GuiState is active in the
 * component's state machine. Awake registers one instance of each state and starts in the closed
 * state. Update lets the active state rebuild its layout rectangles only when the screen centre
 * moves, and OnGUI checks shortcut keys and then asks the active state to draw. All states share
 * the static ScreenCenter, BoxRect and ContentRect, plus the component's Interactable flag, status
 * text and styles, so a state that changes shared skin or style settings must set them back. User
 * actions go to the Idnet singleton, and results come back through the callback and exception
 * handlers, which reset Interactable and write the status text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Playtomic;

public class IdnetGui : MonoBehaviour
{
    /// <summary>
    /// Each channel is divided by 256 rather than 255, so it comes out slightly darker than the
    /// byte value. This colour is used for leaderboard nickname links and for API error text in the
    /// status area.
    /// </summary>
    public readonly Color IdnetBlue = new Color(24 / 256f, 84 / 256f, 165 / 256f);

    /// <summary>
    /// These assets are assigned in the Inspector. BluePixel and GreenPixel are cast with "as
    /// Texture2D" for the leaderboard mode buttons, so an asset of any other type gives a null
    /// background there. The sizes of CompanyLogo, LeftArrow and RightArrow set the size of the
    /// buttons that draw them.
    /// </summary>
    public Texture BluePixel;
    public Texture2D CloseButtonTexture;
    public Texture CompanyLogo;
    public Font Font;
    public Texture GreenPixel;
    public Texture GreyPixel;
    public Texture LeftArrow;
    public Texture LoadingImage;
    public Texture RightArrow;
    public GUISkin Skin;
    public GameObject Logo;


    /// <summary>
    /// Each GuiState subclass is added once in Awake and then selected by type through
    /// SetState&lt;T&gt;. ActiveType is compared with typeof(LeaderboardState) to switch box
    /// padding and the close-button and logo insets.
    /// </summary>
    public ClassFiniteStateMachine<GuiState> Cfsm = new ClassFiniteStateMachine<GuiState>();
    /// <summary>
    /// This is false while an operation is pending. During that time ShowGui draws CustomGui
    /// disabled and shows the loading image. ServerException, ApiException, AutoLoginState.Exit and
    /// ClosingState.Enter set it back to true.
    /// </summary>
    public bool Interactable = true;

    /// <summary>
    /// The password typed so far is kept here between frames, because the IMGUI password field only
    /// returns a new string each frame. The Login and Register buttons pass this field.
    /// </summary>
    [HideInInspector]
    public string PasswordField = string.Empty;
    /// <summary>
    /// This text is drawn under the title by every state. Each state's Enter overwrites it, and
    /// ClosingState appends to it.
    /// </summary>
    public string StatusText = string.Empty;

    // DO NOT MODIFY, only use for printing status response to the user.
    public Color StatusTextColor
    {
        // The colour is stored directly in responseStyle, so responseStyle must be assigned before
        // any state sets a colour. The value persists until the next assignment.
        get { return responseStyle.normal.textColor; }
        set { responseStyle.normal.textColor = value; }
    }

    /// <summary>
    /// These styles are changed at draw time. Font sizes are raised just before a button and
    /// lowered just after (loginButStyle 17 then 15, registerButStyle 16 or 17 then 15, linkStyle
    /// 12 then 13), so the lowered value is what every later draw sees.
    /// </summary>
    public GUIStyle loginButStyle;

    public GUIStyle registerButStyle;

    public GUIStyle linkStyle;

    public GUIStyle responseStyle;

    public GUIStyle leaderboardeStyle;
    public GUIStyle leaderboardelinkStyle;

    public GUIStyle modeButtonStyle;

    #region Unity Interface.
    /// <summary>
    /// The states must all be added before SetState&lt;ClosedState&gt; runs. ClosedState's Enter
    /// then hides the window and calls Idnet.I.CloseGui, so Idnet.I is dereferenced already during
    /// Awake.
    /// </summary>
    private void Awake()
    {
        Cfsm.AddState(new ClosedState(this));
        Cfsm.AddState(new ClosingState(this));
        Cfsm.AddState(new AutoLoginState(this));
        Cfsm.AddState(new LoginState(this));
        Cfsm.AddState(new RegisterState(this));
        Cfsm.AddState(new ProfileState(this));
        Cfsm.AddState(new SecretState(this));
        Cfsm.AddState(new LeaderboardState(this));
        Cfsm.AddState(new ListAchievementsState(this));
        Cfsm.AddState(new ListUserLevelsState(this));
        Cfsm.SetState<ClosedState>();
    }

    private void Update()
    {
        // For GuiState subclasses this reaches GuiState.Update, which rebuilds the rectangles only
        // when RefreshScreenCenter reports a new centre.
        Cfsm.UpdateActiveState();
    }

    private void OnGUI()
    {
        // Shortcut keys are checked before the useGUILayout test, so they still work while
        // ClosedState has switched drawing off.
        ShortcutKeys();
        // ClosedState turns useGUILayout off on entry and back on when it is left, so here it acts
        // as the hidden-window flag that skips all drawing.
        if (!useGUILayout)
        {
            return;
        }
        if (Cfsm.ActiveState == null)
        {
            return;
        }
        Cfsm.ActiveState.ShowGui();
    }
    #endregion


    /// <summary>
    /// The user argument is ignored. When Idnet.I.ClosedLoginRegister is null the call returns and
    /// the window stays open. Otherwise the exception, which is null on success, is stored on
    /// Idnet.I before CloseGui runs, so it is already set during that call.
    /// </summary>
    public void LoginRegisterGuiCallback(Idnet.User user, Exception exception)
    {
       if (Idnet.I.ClosedLoginRegister == null)
        {
            return;
        }
        Idnet.I.LoginRegisterException = exception;
        Idnet.I.CloseGui();
    }

    private void ShortcutKeys()
    {
        // Because && binds tighter than ||, the first test is two whole alternatives:
        // Command+Alt+Shift+A or Control+Alt+Shift+A opens the secret window. Shift+P opens the
        // profile and Shift+L logs out, unless a text field has the keyboard, where they are capitals.
        // Only KeyDown events count, so holding a key fires once per key event, not once per frame.
        Event ev = Event.current;
        if (ev.type == EventType.KeyDown && ev.command && ev.alt && ev.shift && ev.keyCode == KeyCode.A
            || ev.type == EventType.KeyDown && ev.control && ev.alt && ev.shift && ev.keyCode == KeyCode.A)
        {
            // All three shortcuts pass a null callback.
            Idnet.I.SecretWindow(null);
        }
        if (ev.type == EventType.KeyDown && ev.shift && ev.keyCode == KeyCode.P && GUIUtility.keyboardControl == 0)
        {
            Idnet.I.Profile(null);
        }
        if (ev.type == EventType.KeyDown && ev.shift && ev.keyCode == KeyCode.L && GUIUtility.keyboardControl == 0)
        {
            Idnet.I.Logout(null);
        }
    }

    /// <summary>
    /// The contents of serverException are not read. Controls are re-enabled and a fixed red
    /// connection message is shown.
    /// </summary>
    public void ServerException(ServerException serverException)
    {
        Interactable = true;
        StatusTextColor = Color.red;
        StatusText = "Please check your connection. The server may be down for maintenance.";
    }

    public void ApiException(Exception exception)
    {
        // Interactable is reset before the key filter, so the window is unlocked even when the
        // message is suppressed.
        Interactable = true;
        // Any message containing "key" or "Key" leaves the status text as it was. For example,
        // "Invalid Key" shows nothing new, while "Wrong password" is shown in IdnetBlue.
        if (exception.Message.Contains("key") || exception.Message.Contains("Key"))
        {
            return;
        }
        StatusTextColor = IdnetBlue;
        StatusText = exception.Message;
    }

    /// <summary>
    /// This is the base for every page of the window; the base constructor is given nulls.
    /// Subclasses supply Title and CustomGui and may override Enter and Exit. The layout rectangles
    /// are static and shared by all states, which is why each CustomGui first calls UpdateRects or
    /// UpdateSmallRects to size the window for itself.
    /// </summary>
    public abstract class GuiState : State
    {
        /// <summary>
        /// The large 400 by 400 box is used by the leaderboard, achievements and secret menu. The
        /// small 350 by 270 box is used by login, register and profile.
        /// </summary>
        public const float GUI_WIDTH = 400f;
        public const float GUI_HEIGHT = 400f;
        public const float GUI_WIDTH_SmallRect = 350f;
        public const float GUI_HEIGHT_SmallRect = 270f;
        public const float CLOSE_BUTTON_WIDTH_HEIGHT = 25f;
        /// <summary>
        /// ContentRect starts 65 + 10 pixels below the box top, leaving room for the title and
        /// status area. Its height is the box height minus 65 minus 35: 300 for the large box and
        /// 170 for the small one.
        /// </summary>
        public const float STATUS_TEXT_END_OFFSET = 65f;
        /// <summary>
        /// This is not the exact screen centre; it is shifted 95 pixels left and 3 up. For example,
        /// a 1280 by 720 screen gives (545, 357). Every rectangle in the window is placed relative
        /// to it.
        /// </summary>
        public static Vector2 ScreenCenter;

        /// <summary>
        /// Only UpdateRects and UpdateSmallRects assign BoxRect and ContentRect, so the last of the
        /// two to run decides which size is current.
        /// </summary>
        public static Rect BoxRect { get; private set; }
        public static Rect LineRect { get; private set; }
        public static Rect ContentRect { get; private set; }

        protected readonly IdnetGui Gui;

        protected GuiState(IdnetGui gui) : base(null, null, null)
        {
            Gui = gui;
        }

        /// <summary>
        /// Returns true only when the recomputed centre differs from the stored one. Update uses
        /// this to rebuild the rectangles after a resolution or window-size change and to skip the
        /// work otherwise.
        /// </summary>
        public static bool RefreshScreenCenter()
        {
            Vector2 newScreenCenter = new Vector2(
                Screen.width * 0.5f - 95f,
                Screen.height * 0.5f - 3f
            );
            if (newScreenCenter == ScreenCenter)
            {
                return false;
            }
            ScreenCenter = newScreenCenter;
            return true;
        }

        /// <summary>
        /// Draws the form rows from yOffset above the centre. Rows are placed at ScreenCenter.y -
        /// yOffset, so subtracting 40 moves the next row 40 pixels down. When readOnly is true,
        /// text fields are still drawn but their edits are dropped and the password row is omitted.
        /// The returned rectangle starts at ContentRect's top with height 30 and moves down 25 plus
        /// 40 per row, then 55. Login ends 145 below ContentRect.y, register 210 and profile 185.
        /// </summary>
        protected Rect EmailNicknamePasswordFields(int yOffset = 54,  bool includeNicknameField = false, bool readOnly = false)
        {
            // Fields grey out while an operation is pending.
            GUI.enabled = Gui.Interactable;
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = 15;
            Rect mouseTestRect = new Rect(ContentRect.x, ContentRect.y, ContentRect.width, 30);


            // Draws the separator above the email row: about 291.7 pixels wide (350 / 1.2) and 1.4
            // high.
            GUI.DrawTexture(
                new Rect(ScreenCenter.x - 51f,
                ScreenCenter.y - yOffset - 36f,
                (GUI_WIDTH_SmallRect / 1.2f),
                1.4f),
                Gui.GreyPixel);

            GUI.Label(new Rect(ScreenCenter.x - 44f, ScreenCenter.y - yOffset, 95, 22), "Email");

            mouseTestRect.y += CLOSE_BUTTON_WIDTH_HEIGHT;

            // The text field returns the edited string each frame, and writing it back to
            // Idnet.User.Current makes the user object the storage for the field.
            string email = GUI.TextField(
                new Rect(ScreenCenter.x + 43f, ScreenCenter.y - yOffset - 3, 190, 28),
                Idnet.User.Current.Email);

            if (!readOnly)
            {
                Idnet.User.Current.Email = email;
            }
            // With the default yOffset of 54, email sits at centre - 54 and the next row at centre
            // - 14.
            yOffset -= 40;

            mouseTestRect.y += 40;

            if (includeNicknameField)
            {
                // Nickname label.
                GUI.Label(new Rect(ScreenCenter.x - 44f, ScreenCenter.y - yOffset, 95, 22), "Nickname");
                mouseTestRect.y += CLOSE_BUTTON_WIDTH_HEIGHT;
                          

                string nickname = GUI.TextField(
                    new Rect(ScreenCenter.x + 43f, ScreenCenter.y - yOffset - 3, 190, 28),
                    Idnet.User.Current.Nickname);
                mouseTestRect.y += 40;
                if (!readOnly)
                {
                    Idnet.User.Current.Nickname = nickname;
                }
                yOffset -= 40;
                // With a nickname row, yOffset has reached -26 (54 - 80) at this point. The
                // separator is therefore drawn at centre + 100, below the password row.
                GUI.DrawTexture(
                new Rect(ScreenCenter.x - 51f,
                ScreenCenter.y - yOffset + 74,
                (GUI_WIDTH_SmallRect / 1.2f),
                1.4f),
                Gui.GreyPixel);
            }

            if (!readOnly)
            {
                // Password label
                GUI.Label(
                    new Rect(ScreenCenter.x - 44f, ScreenCenter.y - yOffset, 95f, 22f),
                    "Password");
            
                mouseTestRect.y += CLOSE_BUTTON_WIDTH_HEIGHT;

                Gui.PasswordField = GUI.PasswordField(
                    new Rect(ScreenCenter.x + 43, ScreenCenter.y - yOffset - 3, 190f, 28f),
                    Gui.PasswordField, '*');
                // Without a nickname row, yOffset is 14, so this separator lands at centre + 96.
                // In the nickname layout the separator is drawn inside that branch instead.
                if (includeNicknameField == false)
                { 
                    GUI.DrawTexture(
                    new Rect(ScreenCenter.x - 51f,
                    ScreenCenter.y - yOffset + 110,
                    (GUI_WIDTH_SmallRect / 1.2f),
                    1.4f),
                    Gui.GreyPixel);
                }


            }

            mouseTestRect.y += 55;
            // A font size of 0 makes later labels use the skin's default size again.
            GUI.skin.label.fontSize = 0;
            return mouseTestRect;
        }

        /// <summary>
        /// Draw order: box and title, then the state's content, then the loading image, status
        /// area, close button and logo. Each frame the rectangles were last set by UpdateRects or
        /// UpdateSmallRects.
        /// </summary>
        public void ShowGui()
        { 
            // GUI.skin now refers to Gui.Skin itself, so every later change to GUI.skin.label or
            // its settings by a state changes that skin and persists across frames.
            GUI.skin = Gui.Skin;
            GUI.skin.font = Gui.Font;
            GUI.skin.settings.cursorColor = Color.black;

            // Background
            GUI.color = Color.white;
            GUI.Box(BoxRect, Title);

            // Content, text fields, buttons.
            GUI.enabled = Gui.Interactable;
            // GUI.enabled is reset after CustomGui, so the status area, close button and logo stay
            // usable while an operation is pending.
            CustomGui();

            GUI.color = Color.white;
            GUI.enabled = true;

            // If not interactable (waiting operation) show loading icon.
            if (!Gui.Interactable)
            {
                GUI.DrawTexture(new Rect(ScreenCenter.x + 70f, ScreenCenter.y, 60, 60), Gui.LoadingImage);
            }

            // The status area starts 47 pixels below the box top and is 59 high. It is drawn with
            // responseStyle, which is where StatusTextColor lives. The returned text is discarded,
            // so edits there never stick.
            GUI.TextArea(new Rect(BoxRect.x, BoxRect.y + 41f + 6, BoxRect.width, 59), Gui.StatusText, Gui.responseStyle);
            float windowRightOffeset;
            float bottomValueOffset = 0f;
            // The leaderboard uses larger insets: 14 for the close button and 21 for the logo,
            // against 3 and 6 elsewhere. On the small box the close button therefore sits 322
            // pixels right of BoxRect.x and about 12.3 below its top.
            if (Gui.Cfsm.ActiveType == typeof(LeaderboardState))
            {
                windowRightOffeset = 14;
                bottomValueOffset = 21;
            }
            else
            {
                windowRightOffeset = 3;
                bottomValueOffset = 6;
            }

            // Close button.
            if (GUI.Button(
                new Rect(
                    BoxRect.x + (BoxRect.width - CLOSE_BUTTON_WIDTH_HEIGHT - windowRightOffeset),
                    BoxRect.y + windowRightOffeset + CLOSE_BUTTON_WIDTH_HEIGHT / 2.7f,
                    CLOSE_BUTTON_WIDTH_HEIGHT, CLOSE_BUTTON_WIDTH_HEIGHT),
                Gui.CloseButtonTexture,
                GUIStyle.none))
            {
                // Clears the timer and reverse flags on Idnet.I, so timer-style formatting in
                // LeaderboardState does not carry over after the window is closed with this
                // button.
                Idnet.I.CloseGui();
                Idnet.I.TimerLeaderboard = false;
                Idnet.I.ReverseLeaderboard = false;
            }

            // Company Logo.
            Event ev = Event.current;
            Rect logoRect = new Rect(
                        BoxRect.x + (BoxRect.width - Gui.CompanyLogo.width - bottomValueOffset),
                        BoxRect.y + (BoxRect.height - Gui.CompanyLogo.height - bottomValueOffset),
                        Gui.CompanyLogo.width,
                        Gui.CompanyLogo.height);

            // The click is detected with a raw MouseDown test on the logo's rectangle. The button
            // after it has an empty body and only draws the logo. The same pattern is used for the
            // forgot-password link and the leaderboard nicknames.
            if (ev.type == EventType.MouseDown && logoRect.Contains(ev.mousePosition))
            {
                string url = "https://www.id.net";
                Idnet.I.DomInjection(url);
            }

            if (GUI.Button(
                logoRect,
                Gui.CompanyLogo,
                Gui.linkStyle))
            {
            }
        }


        /// <summary>
        /// Both layouts are recomputed, with the small one last, so after a resize the static
        /// rectangles hold small-window values until the active state's CustomGui sets its own.
        /// </summary>
        protected override void Update()
        {
            if (!RefreshScreenCenter())
            {
                return;
            }
            UpdateRects();
            UpdateSmallRects();
        }

        public abstract string Title { get; }

        protected abstract void CustomGui();

        /// <summary>
        /// Gui.Skin.box.padding is changed on the shared skin, with 20 at the top for the
        /// leaderboard and 10 otherwise. With centre (545, 357), BoxRect is (444, 163, 400, 400)
        /// and ContentRect is (454, 238, 380, 300).
        /// </summary>
        public virtual void UpdateRects()
        {
            if (Gui.Cfsm.ActiveType == typeof(LeaderboardState))
            {
                Gui.Skin.box.padding = new RectOffset(5, 5, 20, 5);
            }
            else
            {
                Gui.Skin.box.padding = new RectOffset(5, 5, 10, 5);
            }
            BoxRect = new Rect(
                ScreenCenter.x - 101f,
                ScreenCenter.y - 194f,
                GUI_WIDTH, GUI_HEIGHT);
            ContentRect = new Rect(BoxRect.x + 10, BoxRect.y + STATUS_TEXT_END_OFFSET + 10,
                BoxRect.width - 20, (BoxRect.height) - STATUS_TEXT_END_OFFSET - 35);
        }

        /// <summary>
        /// The top padding is always 10 here. With centre (545, 357), BoxRect is (465, 226, 350,
        /// 270) and ContentRect is 330 by 170.
        /// </summary>
        public virtual void UpdateSmallRects()
        {
            Gui.Skin.box.padding = new RectOffset(5, 5, 10, 5);
            BoxRect = new Rect(
                ScreenCenter.x - 80f,
                ScreenCenter.y - 131f, GUI_WIDTH_SmallRect, GUI_HEIGHT_SmallRect);
            ContentRect = new Rect(BoxRect.x + 10, BoxRect.y + STATUS_TEXT_END_OFFSET + 10,
                BoxRect.width - 20, BoxRect.height - STATUS_TEXT_END_OFFSET - 35);
        }
    }


    /// <summary>
    /// Shows only a message and the loading image. Nothing in this state moves to another state.
    /// The close button stays active because ShowGui re-enables the GUI after CustomGui.
    /// </summary>
    public class AutoLoginState : GuiState
    {
        public AutoLoginState(IdnetGui gui) : base(gui) { }

         public override string Title { get { return "Browser Auto-Login"; } }

        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = "Attempting to login using the browser. Please wait.";
            Gui.Interactable = false;
        }

        protected override void CustomGui()
        {
    
        }

        protected override void Exit()
        {
            Gui.Interactable = true;
        }
    }

    public class LoginState : GuiState
    {
        public LoginState(IdnetGui gui) : base(gui) { }

         /// <summary>
         /// The game name is shown only when it is shorter than 16 characters. A 15-character name
         /// gives "Login on " plus the name, while a 16-character name gives just "Login".
         /// </summary>
         public override string Title { get { return Idnet.I.GameName.Length < 16 ? "Login on "+Idnet.I.GameName : "Login"; } }

        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = "id.net login. Please enter your details below.";
        }

		protected override void CustomGui()
		{
			// The small layout is set every frame, so it applies whatever state drew before.
			UpdateSmallRects();
			GUI.skin.settings.selectionColor = Color.grey;
			GUI.skin.settings.doubleClickSelectsWord = true;
			GUI.skin.settings.cursorFlashSpeed = 1f;


			Rect fieldRect = EmailNicknamePasswordFields();
			fieldRect.height *= 2f;

			Gui.loginButStyle.fontSize = 17;
			GUI.enabled = Gui.Interactable;
	        // Sends the email held on the current user and the typed password. The result arrives
	        // at LoginRegisterGuiCallback. The font size is raised to 17 only for this button.
	        if (GUI.Button(new Rect(ScreenCenter.x + 43f, ScreenCenter.y + 24f,
				190f, 35f), "Login", Gui.loginButStyle))
			{
				Idnet.I.Login(Idnet.User.Current.Email, Gui.PasswordField, Gui.LoginRegisterGuiCallback);
			}
			Gui.loginButStyle.fontSize = 15;

			fieldRect.height /= 2f;
			fieldRect.y += 70f;

			GUI.enabled = Gui.Interactable;

			Event ev = Event.current;
            // This raw hit rectangle (centre + 58, + 60, 80 by 15) is offset from the drawn link
            // (centre + 62, + 68), so the clickable area and the visible text do not line up
            // exactly.
            Rect forgotPswdRect = new Rect(ScreenCenter.x + 58f, ScreenCenter.y + 60f, 80f, 15);
            if (ev.type == EventType.MouseDown && forgotPswdRect.Contains(ev.mousePosition))
            {
                string url = "https://www.id.net/accounts/password/new";
                Idnet.I.DomInjection(url);
            }

			Gui.linkStyle.fontSize = 12;
			if (GUI.Button(new Rect(ScreenCenter.x + 62f, ScreenCenter.y + 68f, 80f, 15), "Forgot Password?", Gui.linkStyle))
			{
			}
			Gui.linkStyle.fontSize = 13;
			// A 96-pixel, 1-pixel-high blue line under the link text serves as its underline.
			GUI.DrawTexture(
				new Rect(ScreenCenter.x + 53, ScreenCenter.y + 82,
				96,
				1f),
				Gui.BluePixel);
			fieldRect.x -= 70f;

			// Don't have an account?
			fieldRect.y += 40f;


			GUI.Label(new Rect(ScreenCenter.x - 57f, ScreenCenter.y + 107f, 190f, 20f), "Don't have an account?");
			// Switching to RegisterState keeps what was typed: the email lives on
			// Idnet.User.Current and the password on Gui.PasswordField.
			if (
				GUI.Button(
					new Rect(ScreenCenter.x + 74f, ScreenCenter.y + 110f, 125f, 18f),
					"Create an Account",
					Gui.linkStyle))
			{
				Gui.Cfsm.SetState<RegisterState>();
			}
			fieldRect.x -= 70f;
			GUI.DrawTexture(
				new Rect(ScreenCenter.x + 83, ScreenCenter.y + 126f,
				109,
				1f),
				Gui.BluePixel);

		}

        /// <summary>
        /// Leaving the login page stores the current user locally, including any email typed here.
        /// </summary>
        protected override void Exit()
        {
			Idnet.User.Current.SaveLocally();
		}
    }

    /// <summary>
    /// A diagnostics page on the large box. The text fields only display values, because their
    /// return values are discarded.
    /// </summary>
    public class SecretState : GuiState
    {
        public SecretState(IdnetGui gui) : base(gui) { }
        public override string Title
        {
            get { return "Secret Menu"; }
        }

        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = string.Empty;
        }

        protected override void CustomGui()
        {
            // Rows start 145 above the centre and move down 22 each, so the last info row is at
            // centre + 9. A 30-pixel step then puts the first buttons at centre + 39, and 38-pixel
            // steps place the next rows at + 77, + 115 and + 153.
            float offsetStart = 145;
            UpdateRects();
            // Forced on, so the diagnostics stay usable even while another operation has
            // Interactable set to false.
            GUI.enabled = true;
            GUI.skin.label.fontSize = 12;

            GUI.Label(new Rect(ScreenCenter.x-50f, ScreenCenter.y - offsetStart, 95, 20), "App Name");
            GUI.TextField(new Rect(ScreenCenter.x +48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.I.GameName);
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 95, 20), "App Id");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.AppId);
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 95, 20), "Sdk-Version");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.SdkVersion);
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 100, 20), "Unity-Version");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Application.unityVersion);
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 100, 20), "Api Calls Count");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.ApiCallsCounter.ToString());
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 110, 20), "Y8 Network?");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.I.IsSponsor.ToString());
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 70f, ScreenCenter.y - offsetStart, 150, 20), "Blacklisted Domain?");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.I.IsBlacklisted.ToString());
            offsetStart -= 22;

            GUI.Label(new Rect(ScreenCenter.x - 50f, ScreenCenter.y - offsetStart, 100, 20), "Domain Name");
            GUI.TextField(new Rect(ScreenCenter.x + 48f, ScreenCenter.y - offsetStart, 175, 18), Idnet.I.RefererDomain);
            offsetStart -= 30;

            GUI.enabled = true;
            // PlayerPrefs.DeleteAll removes every stored preference, not only this overlay's.
            // Caching.CleanCache clears Unity's asset-bundle cache. The second button does the
            // same and then calls DeleteAllProgress.
            if (GUI.Button(new Rect(ScreenCenter.x - 78f, ScreenCenter.y - offsetStart, 170f, 30), "Clear Unity's Cache", Gui.loginButStyle))
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
                Caching.CleanCache();
            }
            if (GUI.Button(new Rect(ScreenCenter.x + 98f, ScreenCenter.y - offsetStart, 170f, 30), "Reset IDnet Progress", Gui.loginButStyle))
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
                Caching.CleanCache();
                Idnet.I.DeleteAllProgress(null);
            }
            offsetStart -= 38f;

            if (GUI.Button(new Rect(ScreenCenter.x - 78f, ScreenCenter.y - offsetStart, 170f, 30), "Leaderboard", Gui.loginButStyle))
            {
                // Fetches the table name asynchronously. On success it opens the leaderboard for
                // that name, or with the literal "Table Not Found!!" as the table argument when
                // the name is empty. A failed response does nothing.
                Playtomic.LeaderboardsTable.GetTableName((tableName, response) =>
                {
                    if (response.success)
                    {
                       if(!String.IsNullOrEmpty(tableName))
                        {
                            Idnet.I.Leaderboard(tableName, null);
                        }
                       else
                        {
                            Idnet.I.Leaderboard("Table Not Found!!", null);
                        }
                    }
                });
            }
            if (GUI.Button(new Rect(ScreenCenter.x + 98f, ScreenCenter.y - offsetStart, 170f, 30), "Achievements", Gui.loginButStyle))
            {
                Idnet.I.ListAchievements(null);
            }

            offsetStart -= 38f;
            if (Idnet.User.LoggedIn())
            {
                if (GUI.Button(new Rect(ScreenCenter.x + 53f, ScreenCenter.y - offsetStart, 100f, 30), "Logout", Gui.loginButStyle))
                {
                    Idnet.I.Logout(null);
                }
            }
            else
            {
                GUI.Label(new Rect(ScreenCenter.x, ScreenCenter.y - offsetStart, 300, 30), "User not logged-in to id.net sdk");
            }

            offsetStart -= 38f;
            // Once the counter reaches 150, this check shows a warning label. It does not stop any
            // call itself.
            if (Idnet.ApiCallsCounter >= 150)
            {
                GUI.Label(new Rect(ScreenCenter.x - 80f, ScreenCenter.y - offsetStart, GUI_WIDTH_SmallRect, 30), "<color=red>Warning: Too many id.net Api calls in last 5 minutes,hence blocking next ones.</color>");
            }
            // Set after drawing, so these selection and cursor settings apply from the next drawn
            // field onward.
            GUI.skin.settings.selectionColor = Color.gray;
            GUI.skin.settings.doubleClickSelectsWord = true;
            GUI.skin.settings.cursorFlashSpeed = 1f;
        }
     }

	public class RegisterState : GuiState
	{
		public RegisterState(IdnetGui gui) : base(gui) { }

        /// <summary>
        /// Uses the same 16-character cut-off as the login title.
        /// </summary>
        public override string Title { get { return Idnet.I.GameName.Length < 16 ? "Register on " + Idnet.I.GameName : "Register"; } }

		 protected override void Enter()
		{
			Gui.StatusTextColor = Color.grey;
			Gui.StatusText = "id.net registration. Please enter your details below.";
		}

		protected override void CustomGui()
		{
			UpdateSmallRects();
			// Draws an editable email, nickname and password form.
			Rect fieldRect = EmailNicknamePasswordFields( 54, true);
			GUI.enabled = Gui.Interactable;

			fieldRect.height *= 2f;
			Gui.registerButStyle.fontSize = 17;
			if (GUI.Button(new Rect(ScreenCenter.x + 43f, ScreenCenter.y + 62f,
				190f, 32f), "Register", Gui.registerButStyle))
			{
				// Sends email, password and nickname. The result arrives at
				// LoginRegisterGuiCallback, as for login.
				Idnet.I.Register(Idnet.User.Current.Email, Gui.PasswordField, Idnet.User.Current.Nickname, Gui.LoginRegisterGuiCallback);
			}
			Gui.registerButStyle.fontSize = 15;

			fieldRect.height /= 2f;
			fieldRect.y += 70f;

			GUI.enabled = Gui.Interactable;

			// Already have an account?
			GUI.Label(new Rect(ScreenCenter.x - 51f, ScreenCenter.y + 107f, 190f, 20f), "Already have an account?");
			fieldRect.x += 70f;
			if (
				GUI.Button(
					new Rect(ScreenCenter.x + 61f, ScreenCenter.y + 110f, 125f, 18f),
					"Login",
					Gui.linkStyle))
			{
				// Switching back keeps the typed email, nickname and password for the login form.
				Gui.Cfsm.SetState<LoginState>();
			}
			fieldRect.x -= 70f;
			GUI.DrawTexture(
				new Rect(ScreenCenter.x + 107, ScreenCenter.y + 126f,
				35f,
				1f),
				Gui.BluePixel);

			fieldRect.y += 40f;
		}
        /// <summary>
        /// Leaving registration stores the current user locally, including the typed email and
        /// nickname.
        /// </summary>
        protected override void Exit()
        {
            Idnet.User.Current.SaveLocally();
        }
	}

    public class ProfileState : GuiState
    {
        public ProfileState(IdnetGui gui) : base(gui) { }

        public override string Title { get { return "PROFILE"; } }

        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = "You are logged into to id.net.";
        }
        protected override void CustomGui()
        {
            UpdateSmallRects();
            // Read-only with the nickname row: email and nickname are shown, edits are dropped and
            // no password row is drawn.
            Rect fieldRect = EmailNicknamePasswordFields( 54, true, true);
            fieldRect.height *= 2f;
 
            GUI.enabled = Gui.Interactable;
            if (GUI.Button(new Rect(ScreenCenter.x + 40f, ScreenCenter.y + 25f,
                170, 30), "LOGOUT", Gui.loginButStyle))
            {
                // After Logout, ClosingState appends a closing message with dots to the status
                // text and then switches to ClosedState.
                Idnet.I.Logout(null);
                Gui.Cfsm.SetState<ClosingState>();
            }
        }
    }

    public class LeaderboardState : GuiState
    {
			public LeaderboardState(IdnetGui gui) : base(gui) { }
		public override string Title
		{
			// A null table or "highscores" shows the generic title. Any other table name is shown
			// as the title unchanged.
			get { return (Idnet.I.LeaderboardTable == null || Idnet.I.LeaderboardTable == "highscores") ? "LEADERBOARD" : Idnet.I.LeaderboardTable; }
		}

		protected override void Enter()
		{
			Gui.StatusTextColor = Color.grey;
			Gui.StatusText = string.Empty;
		}

        protected override void CustomGui()
        {
			UpdateRects();
            // Highscores must be non-null, because Count is read below.
            List<Highscore>  highscores = Idnet.I.Highscores;
            float verticalPos = -15f;
            // Pages hold 10 entries, so this is the rank of the first row. For example, page 3
            // starts at rank 21.
            var globalPosition = (Idnet.I.LeaderboardPage - 1) * 10 + 1;
            var globalPositionEnd = globalPosition + highscores.Count - 1;
            // The nickname column gets the width left after 282 pixels for the other columns. A
            // 380-wide ContentRect gives 98.
            float leaderboardNameWidth = (ContentRect.width) - (85f + 112f + 85f);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.fontSize = 12;
			if (Idnet.User.LoggedIn())
            {
                // Mode buttons appear only for logged-in users. Each is ContentRect.width / 4.58
                // wide, about 83 pixels for a 380-wide area.
                var modeButtonWidth = ContentRect.width / 4.58f; 
                DrawLeaderboardModeButton(ContentRect.y + verticalPos, modeButtonWidth, 18, "Today", 0);
                DrawLeaderboardModeButton(ContentRect.y + verticalPos, modeButtonWidth, 18, "7 Days", 1);
                DrawLeaderboardModeButton(ContentRect.y + verticalPos, modeButtonWidth, 18, "30 Days", 2);
                DrawLeaderboardModeButton(ContentRect.y + verticalPos, modeButtonWidth, 18, "All Time", 3);
            }
            verticalPos += 45f;
            GUI.skin.label.fontSize = 20;
            GUI.skin.font = Gui.Font;
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            Gui.leaderboardeStyle.alignment = TextAnchor.MiddleLeft;
            Gui.leaderboardeStyle.fontSize = 20;

            if (Idnet.User.LoggedIn())
            {
                if (!Idnet.I.TimerLeaderboard)
                {
                    GUI.Label(new Rect(ContentRect.x + 62f, ContentRect.y + verticalPos, (ContentRect.width) / 1.3f, 36f), "<color=grey>Personal best:</color><color=#335EA7> " + $"{Idnet.User.Current.BestScore}</color>", Gui.leaderboardeStyle);
                }
                else
                {
                    // In timer mode the score is in milliseconds. 83456 gives 83 seconds and
                    // formats as "01:23:456". Minutes is TimeSpan's 0 to 59 component, so
                    // 3,725,000 ms shows as "02:05:000".
                    TimeSpan t = TimeSpan.FromSeconds(Idnet.User.Current.BestScore / 1000);
                    string text = string.Format("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, Idnet.User.Current.BestScore - (Idnet.User.Current.BestScore / 1000) * 1000);
                    // A best score of zero formats as all zeros and is shown as dashes.
                    if (text == "00:00:000")
                    {
                        GUI.Label(new Rect(ContentRect.x + 62f, ContentRect.y + verticalPos, (ContentRect.width) / 1.3f, 36f), "<color=grey>Personal best: --:--:--</color>", Gui.leaderboardeStyle);
                    }
                    else
                    {
                        GUI.Label(new Rect(ContentRect.x + 62f, ContentRect.y + verticalPos, (ContentRect.width) / 1.3f, 36f), "<color=grey>Personal best:</color><color=#335EA7> " + $"{text}</color>", Gui.leaderboardeStyle);
                    }
                }
            }
            else
            {
                // Logged-out players see their current session score, or "None yet" when it is 0.
                if (Idnet.User.Current.CurrentScore != 0)
                {
                    GUI.Label(new Rect(ContentRect.x + 62f, ContentRect.y + verticalPos, (ContentRect.width) / 1.3f, 36f), "<color=grey>Recent score:</color><color=#335EA7> " + $"{Idnet.User.Current.CurrentScore}</color>", Gui.leaderboardeStyle);

                }
                else
                {
                    GUI.Label(new Rect(ContentRect.x + 62f, ContentRect.y + verticalPos, (ContentRect.width) / 1.3f, 36f), "<color=grey>Recent score:</color><color=#335EA7>  None yet</color>", Gui.leaderboardeStyle);
                }
            }
            Gui.leaderboardeStyle.alignment = TextAnchor.UpperLeft;
            Gui.leaderboardeStyle.fontSize = 0;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.color = Color.white;
            Gui.registerButStyle.fontSize = 16;

			if (highscores.Count >= 0)
			{
				if (!Idnet.User.LoggedIn())
				{
					// For logged-out players this closes the window and starts registration. After
					// a successful login, a nonzero CurrentScore is posted. It goes to the default
					// table when LeaderboardTable is null, "highscores", "default" or "Default",
					// and to the named table otherwise.
					if (GUI.Button(new Rect(ScreenCenter.x + 7.6f, ScreenCenter.y - 133f,
					180f, 30f), "Register to submit", Gui.registerButStyle))
					{
						Idnet.I.CloseGui();
						UpdateSmallRects();
						Idnet.I.Register((loginRegisterException) =>
						{
							if (loginRegisterException == null && Idnet.User.LoggedIn())
							{
							   Debug.Log("User logged in: Nickname: " + Idnet.User.Current.Nickname);
							   if (Idnet.User.Current.CurrentScore != 0)
								{
									if (Idnet.I.LeaderboardTable == null || Idnet.I.LeaderboardTable == "highscores" || Idnet.I.LeaderboardTable == "default" || Idnet.I.LeaderboardTable == "Default")
									{
										Idnet.I.PostHighscore(Idnet.User.Current.CurrentScore);
									}
									else
									{
										Idnet.I.PostHighscore(Idnet.User.Current.CurrentScore, Idnet.I.LeaderboardTable);
									}
								}
							}
						});
					}
				}
			}
			Gui.registerButStyle.fontSize = 15;
			// Rows begin 72 pixels below ContentRect.y (-15 + 45 + 42) and each is 19 pixels lower
			// than the one before.
			verticalPos += 42f;

            for (int i = 0; i < highscores.Count; i++)
            {
                // An empty or null nickname is shown as "Anonymous", and any name is cut to its
                // first 14 characters.
                var Nickname = highscores[i].Nickname;
                if (string.IsNullOrEmpty(Nickname))
                {
                    Nickname = "Anonymous";
                }
                // On page 3, the fifth row (i = 4) is shown as rank 25.
                var leaderboardIndex = i + globalPosition;
                // The current user's own row is drawn in grey, found by matching Pid.
                Gui.leaderboardeStyle.normal.textColor = Idnet.User.Current.Pid == highscores[i].Pid ? Color.grey : Color.black;
                GUI.Label(new Rect(ContentRect.x + 31.481482f, ContentRect.y + verticalPos, 85f, 18f), $"<color=grey>{leaderboardIndex}.</color>", Gui.leaderboardeStyle);
                Gui.leaderboardelinkStyle.normal.textColor = Gui.IdnetBlue;
                Gui.leaderboardelinkStyle.fontSize = 14;
                Event ev = Event.current;
                Rect leaderboardRect = new Rect(ContentRect.x + 62.962963f, ContentRect.y + verticalPos, leaderboardNameWidth, 18f);
                // The click on a nickname is caught by this raw MouseDown test, which passes a
                // profile address built from the row's Pid. The button below only draws the name.
                if (ev.type == EventType.MouseDown && leaderboardRect.Contains(ev.mousePosition))
                {
                    string url = $"https://www.id.net/profiles/{highscores[i].Pid}";
                    Idnet.I.DomInjection(url);
                }
                if (Nickname.Length > 14)
                {
                    Nickname = Nickname.Substring(0, 14);
                }
    
                if (GUI.Button(
                   leaderboardRect,
                   Nickname,
                   Gui.leaderboardelinkStyle))
                {
                }
                Gui.leaderboardeStyle.alignment = TextAnchor.UpperRight;
                if (!Idnet.I.TimerLeaderboard)
                {
                    // The score column's left edge is 85 + width / 3 + width / 10. With a name
                    // width of 98 that is about 127.5 pixels into ContentRect.
                    GUI.Label(new Rect(ContentRect.x + 85f + (leaderboardNameWidth / 3.0f) + (leaderboardNameWidth / 10.00f), ContentRect.y + verticalPos, 112f, 18f), $"{highscores[i].Score}", Gui.leaderboardeStyle);
                }
                else
                {
                    // Same millisecond format as the personal best, with int casts applied to the
                    // score.
                    TimeSpan t = TimeSpan.FromSeconds((int)(highscores[i].Score / 1000));
                    string text = string.Format("{0:D2}:{1:D2}:{2:D3}", t.Minutes, t.Seconds, (int)(highscores[i].Score - (int)(highscores[i].Score / 1000) * 1000));
                    GUI.Label(new Rect(ContentRect.x + 85f + (leaderboardNameWidth / 3.0f) + (leaderboardNameWidth / 10.00f), ContentRect.y + verticalPos, 112f, 18f), $"{text}", Gui.leaderboardeStyle);
                }
                Gui.leaderboardeStyle.alignment = TextAnchor.UpperRight;
                // The date column is placed after the name column and another 85 pixels, and RDate
                // is shown in upper case.
                GUI.Label(new Rect(ContentRect.x + 80.18868f + leaderboardNameWidth + 85f, ContentRect.y + verticalPos, 85f, 18f), "<color=grey>" + highscores[i].RDate.ToUpper() + "</color>", Gui.leaderboardeStyle);
                Gui.leaderboardeStyle.alignment = TextAnchor.UpperLeft;
                verticalPos += 19f;
            }
            // The paging row sits at a fixed 273 pixels below ContentRect.y whatever the row
            // count. Ten rows end at 262.
            verticalPos = 273;
            Gui.leaderboardeStyle.normal.textColor = Color.black;
            GUI.skin.label.fontSize = 15;
            
                var changePageWidth = ContentRect.width / 2.8f;
                GUI.Label(new Rect(ContentRect.x + changePageWidth, ContentRect.y + verticalPos, 112f, 36f), "page " + Idnet.I.LeaderboardPage);
				GUI.skin.label.fontSize = 12;
				GUI.enabled = Gui.Interactable && globalPosition > 1;

				changePageWidth = ContentRect.width / 3.2f;

				// The previous arrow is drawn only past the first page.
				if (globalPosition > 1){
					if (
					   GUI.Button(
						   new Rect(ContentRect.x + changePageWidth + 31f, ContentRect.y + verticalPos + 11.2f, Gui.LeftArrow.width, Gui.LeftArrow.height),
						   Gui.LeftArrow,
						   Gui.linkStyle))
					{
						Idnet.I.LeaderboardPage -= 1;
						Idnet.I.RefreshLeaderboard();
					}
				}
            GUI.enabled = Gui.Interactable && highscores.Count >= 10;

				// The next arrow appears whenever the current page holds 10 or more rows. If
				// exactly 10 entries remain, the following page has zero rows and then shows no
				// next arrow.
				if(highscores.Count >= 10){
					if (
					   GUI.Button(
						   new Rect(ContentRect.x + changePageWidth + changePageWidth - 15f, ContentRect.y + verticalPos + 11.2f, Gui.RightArrow.width, Gui.RightArrow.height),
						   Gui.RightArrow,
						   Gui.linkStyle))
					{
						// Both arrows change LeaderboardPage and then call RefreshLeaderboard.
						Idnet.I.LeaderboardPage += 1;
						Idnet.I.RefreshLeaderboard();
					}
				}

				GUI.enabled = Gui.Interactable;
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		}
                private void DrawLeaderboardModeButton(float bottom, float buttonWidths, int textHeight, string text, int index)
                {
                    // The index is compared with the integer value of LeaderboardModeValue, so the
                    // buttons passed 0 to 3 correspond to mode values 0 to 3. For example, with an
                    // 83-pixel width, index 2 starts about 194.6 pixels into ContentRect.
                    bool isModeActive = (int)Idnet.I.LeaderboardModeValue == index;
                    Gui.modeButtonStyle.normal.background = isModeActive ? Gui.GreenPixel as Texture2D : Gui.BluePixel as Texture2D;
                    if (GUI.Button(new Rect(ContentRect.x + (buttonWidths * index) * 1.112f + 10f, bottom, buttonWidths, textHeight * 1.7f), text, Gui.modeButtonStyle))
                    {
                        Idnet.I.LeaderboardModeValue = (Idnet.LeaderboardMode)index;
                        // Choosing a different mode goes back to page 1. Clicking the active mode
                        // keeps the page, and both cases refresh.
                        if (!isModeActive)
                        {
                            Idnet.I.LeaderboardPage = 1;
                        }
                        Idnet.I.RefreshLeaderboard();
                    }
                }

        /// <summary>
        /// Clears the status text in white. The highscores argument is not read.
        /// </summary>
        public void LeaderboardsUpdated(List<Highscore> highscores)
            {
                Gui.StatusTextColor = Color.white;
                Gui.StatusText = string.Empty;
            }

    }

    public class ListAchievementsState : GuiState
    {
        /// <summary>
        /// Each entry is 85 high with a 5-pixel gap, so entry n starts n × 90 below the top of the
        /// scroll content.
        /// </summary>
        const float SMALL_BORDER = 10f;
        const float ACHIEVEMENT_HEIGHT = 85f;
        const float ACHIEVEMENT_SPACE = 5f;
        const int ACHIEVEMENT_BORDER = 5;
        const int ACHIEVEMENT_BORDER_X2 = 10;

        /// <summary>
        /// This stays null until AchievementListUpdated runs, and CustomGui draws the list only
        /// when it is non-empty.
        /// </summary>
        List<PlayerAchievement> _achievements;
        Rect _scrollViewRect, _contentRect;
        public ListAchievementsState(IdnetGui gui) : base(gui) { }
        public override string Title { get { return "Achievements"; } }

        Vector2 _scrollDelta;

        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = string.Empty;
        }

        protected override void CustomGui()
        {
            UpdateRects();
			if (!Idnet.User.LoggedIn())
			{
				// Logged-out players get a register button that closes the window first. Its
				// callback only logs the nickname after a successful login.
				if (GUI.Button(new Rect(ScreenCenter.x + 9f, ScreenCenter.y  - 156f,
					170f, 30f), "REGISTER", Gui.registerButStyle))
				{
					Idnet.I.CloseGui();
					UpdateSmallRects();
					Idnet.I.Register((loginRegisterException) =>
					{
						if (loginRegisterException == null && Idnet.User.LoggedIn())
						{
							Debug.Log("User logged in: Nickname: " + Idnet.User.Current.Nickname);
						}
					});
				}
			}
			if (_achievements != null && _achievements.Count > 0)
            {
                DisplayAchievements(_achievements);
            }
        }

        void DisplayAchievements(List<PlayerAchievement> achievements)
        {
            // Scrollview background.
            GUI.color = new Color(0.8f, 0.8f, 0.8f);
            GUI.Box(ContentRect, string.Empty);
            GUI.color = Color.white;

            // Scroll views.
            _scrollDelta = GUI.BeginScrollView(_scrollViewRect, _scrollDelta, _contentRect, false, true);
            
            Rect tPos = _contentRect;
            tPos.height = ACHIEVEMENT_HEIGHT;

            foreach (PlayerAchievement achievement in achievements)
            {
                DrawAchievement(achievement, tPos);
                tPos.y += ACHIEVEMENT_HEIGHT + ACHIEVEMENT_SPACE;
            }

            GUI.EndScrollView();
        }

        void DrawAchievement(PlayerAchievement achievement, Rect bounds)
        {
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            // Locked achievements are drawn disabled, so they appear greyed out.
            GUI.enabled = achievement.HasUserUnlocked;

            // Cache.
            int originalFontSize = GUI.skin.label.fontSize;
            TextAnchor originalAchievementLabelAlignment = GUI.skin.label.alignment;

            // Background.
            GUI.color = new Color(0.1f, 0.1f, 0.1f);
            GUI.Box(bounds, string.Empty);

            // Icon.
            float iconBounds = bounds.height - SMALL_BORDER - SMALL_BORDER - ACHIEVEMENT_BORDER - SMALL_BORDER;
            Rect texRect = new Rect(bounds.x + ACHIEVEMENT_BORDER,
                bounds.y + ACHIEVEMENT_BORDER, iconBounds, iconBounds);
            GUI.color = Color.white;
            // Until AsyncCache provides a texture, an empty box stands in for the icon.
            if (achievement.IconTexture == null)
            {
                GUI.Box(texRect, achievement.IconTexture);
            }
            else
            {
                GUI.DrawTexture(texRect, achievement.IconTexture);
            }
            GUI.skin.label.normal.textColor = Color.white;
            GUI.skin.label.fontSize = 12;

            // Title.
            GUI.color = Color.white;
            // The title starts 60 pixels into the entry and is 65 pixels narrower than it. The
            // description sits 20 pixels lower, is 50 high and uses font size 10.
            float xOrigin = iconBounds + SMALL_BORDER;
            Rect achievementLabel = new Rect(bounds.x + xOrigin, bounds.y + ACHIEVEMENT_BORDER,
                    bounds.width - xOrigin - ACHIEVEMENT_BORDER, 20f);
            GUI.Label(achievementLabel, achievement.achievement);

            // Description.
            GUI.skin.label.normal.textColor = Color.white;
            GUI.skin.label.fontSize = ACHIEVEMENT_BORDER_X2;
            Rect descrptor = achievementLabel;
            descrptor.height = 50;
            descrptor.y += 20f;
            GUI.Label(descrptor, achievement.description);

            // Difficulty.
            Color difficultyColor = AchievementColor(achievement.DifficultyValue);

            // Difficulty Indicator.
            Rect difficultyRect = new Rect(bounds.x + ACHIEVEMENT_BORDER, texRect.y + texRect.height + ACHIEVEMENT_BORDER,
                texRect.width, ACHIEVEMENT_BORDER);
            GUI.color = difficultyColor;
            GUI.Box(difficultyRect, string.Empty);
            GUI.color = Color.white;

            // Difficulty Title.
            Rect difficultyLabel = new Rect(bounds.x + ACHIEVEMENT_BORDER,
                bounds.y + (bounds.height - 20f),
                bounds.width - SMALL_BORDER, 20f);
            GUI.skin.label.fontSize = ACHIEVEMENT_BORDER_X2;
            GUI.skin.label.normal.textColor = difficultyColor;
            GUI.Label(difficultyLabel, achievement.DifficultyValue.ToString());

            // Locked label.
            GUI.skin.label.normal.textColor = Color.white;
            GUI.skin.label.alignment = TextAnchor.MiddleRight;
            GUI.Label(difficultyLabel, achievement.HasUserUnlocked ? "Unlocked" : "Locked");

            // Restore.
            GUI.skin.label.fontSize = originalFontSize;
            GUI.skin.label.alignment = originalAchievementLabelAlignment;
            GUI.skin.label.normal.textColor = Color.black;
        }

        /// <summary>
        /// Green, yellow, red and grey cover the four known values. Any other value throws during
        /// drawing.
        /// </summary>
        static Color AchievementColor(PlayerAchievement.Difficulty difficultyValue)
        {
            switch (difficultyValue)
            {
                case PlayerAchievement.Difficulty.Easy:
                    return Color.green;
                case PlayerAchievement.Difficulty.Medium:
                    return Color.yellow;
                case PlayerAchievement.Difficulty.Hard:
                    return Color.red;
                case PlayerAchievement.Difficulty.Unknown:
                    return Color.grey;
                default:
                    throw new InvalidOperationException("No color for Difficulty " + difficultyValue);
            }
        }
        /// <summary>
        /// The scroll view is ContentRect inset 10 pixels. The content is 20 narrower and at least
        /// as tall as the view. Five achievements give 450, which is more than the 280-high view,
        /// so the list scrolls.
        /// </summary>
        public override void UpdateRects()
        {
            base.UpdateRects();
            _scrollViewRect = ReduceByBorder(ContentRect, SMALL_BORDER);
            _contentRect = _scrollViewRect;
            _contentRect.width = _scrollViewRect.width - 20f;
            // The content height comes from Idnet.User.Current.Achievements, not from
            // _achievements.
            _contentRect.height = Mathf.Max(Idnet.User.Current.Achievements.Count * (ACHIEVEMENT_HEIGHT + ACHIEVEMENT_SPACE), _scrollViewRect.height);
        }

        /// <summary>
        /// Trims border from every side. For example, 380 by 300 with border 10 gives 360 by 280 at
        /// an offset of (10, 10).
        /// </summary>
        Rect ReduceByBorder(Rect startingRect, float border)
        {
            float borderX2 = border * 2f;
            return new Rect(startingRect.x + border, startingRect.y + border,
                            startingRect.width - borderX2, startingRect.height - borderX2);
        }

        /// <summary>
        /// Stores the list and starts AsyncCache for each entry with this component. It then counts
        /// unlocked entries, resizes the scroll content and picks the status message. An empty list
        /// gives the not-set-up message, and logged-out players get a blank status.
        /// </summary>
        public void AchievementListUpdated(List<PlayerAchievement> achievements)
        {
            _achievements = achievements;
            int unlockedAchievements = 0;
            foreach (PlayerAchievement achievement in _achievements)
            {
                achievement.AsyncCache(Gui);
                unlockedAchievements += achievement.HasUserUnlocked ? 1 : 0;
            }
            UpdateRects();


			Gui.StatusTextColor = Color.grey;
			if (achievements.Count > 0)
            {
                if (unlockedAchievements == 0)
                {
                    Gui.StatusText = "No Achievements unlocked. ";
                }
                else if (unlockedAchievements == 1)
                {
                    Gui.StatusText = "Congratulations! You have unlocked " + unlockedAchievements + " achievement.";
                }
                else
                {
                    Gui.StatusText = "Congratulations! You have unlocked " + unlockedAchievements + " achievements.";
                }
				if (!Idnet.User.LoggedIn())
				{
					Gui.StatusText = string.Empty;

				}
			}
			else
            {
                Gui.StatusText = "The developer has not set up any achievements.";
            }
		}
    }

    public class ListUserLevelsState : GuiState
    {
        int _pageIndex;

        public ListUserLevelsState(IdnetGui gui) : base(gui) { }

        public override string Title
        {
            get
            {
                return "User Levels";
            }
        }

        /// <summary>
        /// Entering this state resets _pageIndex to 0 and shows a loading message.
        /// </summary>
        protected override void Enter()
        {
            Gui.StatusTextColor = Color.grey;
            Gui.StatusText = "Loading worldwide user maps...";
            _pageIndex = 0;
        }

        protected override void CustomGui()
        {
            ListUserLevels(Idnet.User.Current.Achievements, _pageIndex);
        }

        void ListUserLevels(List<PlayerAchievement> achievements, int startIndex)
        {

        }
}

    /// <summary>
    /// Awake ends in this state, so the overlay starts hidden.
    /// </summary>
    public class ClosedState : GuiState
    {
        public ClosedState(IdnetGui gui) : base(gui) { }
        public override string Title
        {
            get { return string.Empty; }
        }

        protected override void Enter()
        {
            // Turning off useGUILayout makes OnGUI skip all drawing while this state is active.
            // Exit turns it back on.
            Gui.useGUILayout = false;
            Idnet.I.CloseGui();
        }

        protected override void Exit()
        {
            Gui.useGUILayout = true;
        }

        protected override void CustomGui() { }
    }

    public class ClosingState : GuiState
    {
        public ClosingState(IdnetGui gui) : base(gui) { }
        public override string Title
        {
            get { return "Idnet"; }
        }

        /// <summary>
        /// Appends ". Closing" and unlocks the controls. A coroutine on the Gui component then adds
        /// a dot every 0.1 seconds three times before switching to ClosedState, so the window
        /// lingers about 0.3 seconds of scaled time.
        /// </summary>
        protected override void Enter()
        {
            Gui.StatusText += ". Closing";
            Gui.Interactable = true;
            Gui.StartCoroutine(CR_MoveToClosedState());
        }

        IEnumerator CR_MoveToClosedState()
        {
            for (int i = 0; i < 3; ++i)
            {
                // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the switch to
                // ClosedState does not happen.
                yield return new WaitForSeconds(0.1f);
                Gui.StatusText += ".";
            }
            Gui.Cfsm.SetState<ClosedState>();
        }

        protected override void CustomGui() { }
    }
}
