/*
 * Reads one player's controller through Unity's Input manager, using axis and button names built
 * by adding that player's number to base names. Start takes the number from the PlayerStateManager
 * on the same object, builds the suffixed names and the skip flags, and copies the thresholds.
 * After that, FixedUpdate samples both sticks and both triggers on each physics step. The public
 * getters return the stored stick vectors and trigger edges, while button queries ask Input
 * directly when called.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInput : MonoBehaviour {
   
    /// <summary>
    /// Fixed indices of the left (0) and right (1) slots in the two trigger lists.
    /// </summary>
    struct Triggers_
    {
        public int Left;
        public int Right;
        public Triggers_(int Left_, int Right_)
        {
            Left = Left_;
            Right = Right_;
        }
    }
    /* Note: In the actual Inspector window, the _'s are
     *       set equal to their respective inputs. The
     *       reason the _ ones are public is just so
     *       that we can remember what the variable
     *       was originally set to, and still be able
     *       to make them player dependent. This also
     *       allows for quick editing of keys and joystick
     *       names while the game is running.
     */

    Triggers_ Triggers;
    int iPlayer;    //This will be set according to what value is set in the Player Script Component.

    //---JOYSTICKS---//

    //Analog Stick X Axis and Y Axis
    public string LS_HORIZONTAL_;              //Left thumbstick's horizontal Axis
    /// <summary>
    /// Each public base name is paired with a private name that InitializeVariables sets to base +
    /// "_" + player number. For example, "L_XAxis" for player 2 becomes "L_XAxis_2".
    /// </summary>
    private string LS_HORIZONTAL;       //This is basically what we use to track the player's input!

    public string LS_VERTICAL_;
    private string LS_VERTICAL;

    public string RS_HORIZONTAL_;              //Right thumbstick's horizontal Axis
    private string RS_HORIZONTAL;

    public string RS_VERTICAL_;
    private string RS_VERTICAL;
    //-----------------//

    //---BUTTONS---//
    public string A_BUTTON_;   //A Button
    private string A_BUTTON;

    public string B_BUTTON_; //B Button
    private string B_BUTTON;

    public string Y_BUTTON_; //Y Button
    private string Y_BUTTON;

    public string X_BUTTON_; //X Button
    private string X_BUTTON;

    public string RB_BUTTON_;  //RightBumper Button
    private string RB_BUTTON;

    

    //---TRIGGER INPUT---//
    //Unity 3D technically detects triggers by buttons, but will also report what % it's being pressed down.
    public string LEFT_TRIGGER_;
    private string LEFT_TRIGGER;

    public string RIGHT_TRIGGER_;
    private string RIGHT_TRIGGER;
    
    //--------------------//

    private bool bSkipA;
    /// <summary>
    /// Set by SetButtonSkipFlags. A true flag makes the button queries treat that button as not
    /// configured.
    /// </summary>
    private bool bSkipB;
    private bool bSkipX;
    private bool bSkipY;
    private bool bSkipRB;
               
    public float JS_THRESHOLD_;//Joystick Equilibrium THRESHOLD
    /// <summary>
    /// The private copies are taken once in InitializeVariables, so changing the public thresholds
    /// after Start does not affect reading.
    /// </summary>
    private float JS_THRESHOLD;

    public float TRIGGER_THRESHOLD_;
    private float TRIGGER_THRESHOLD;


    private Vector2 LeftStickInput;
    private Vector2 RightStickInput;

    /// <summary>
    /// Trigger states for the current and previous physics step, indexed through Triggers.
    /// Comparing the two gives the just-pressed edge.
    /// </summary>
    private List<bool> TriggerInputPrevious;
    private List<bool> TriggerInputCurrent;

    public PlayerInput()
    {
        // Values set in the Inspector replace these public defaults when Unity loads the
        // component.
        Triggers = new Triggers_(0, 1);
        LS_HORIZONTAL_ = "L_XAxis";
        LS_VERTICAL_ = "L_YAxis";
        RS_HORIZONTAL_ = "R_XAxis";
        RS_VERTICAL_ = "R_YAxis";

        A_BUTTON_ = "A";
        B_BUTTON_ = "B";
        Y_BUTTON_ = "Y";
        X_BUTTON_ = "X";

        RB_BUTTON_ = "RB";

        LEFT_TRIGGER_ = "TriggersL";
        RIGHT_TRIGGER_ = "TriggersR";

        JS_THRESHOLD_ = 0.3f;
        TRIGGER_THRESHOLD_ = 0.3f;

        // Both lists start with two false entries so the Left and Right indices are valid before
        // the first FixedUpdate and no trigger reads as already held.
        TriggerInputPrevious = new List<bool>();
        TriggerInputPrevious.Add(false);
        TriggerInputPrevious.Add(false);

        TriggerInputCurrent = new List<bool>();
        TriggerInputCurrent.Add(false);
        TriggerInputCurrent.Add(false);
    }

    // Use this for initialization
    void Start () {
        InitializeVariables();
    }

    void InitializeVariables()
    {
        PlayerStateManager PlayerManager = (PlayerStateManager)transform.GetComponent("PlayerStateManager");

        // The PlayerStateManager must be on the same object; otherwise GetComponent returns null
        // and this line throws.
        iPlayer = PlayerManager.GetPlayerNumber();

        LS_HORIZONTAL = LS_HORIZONTAL_ + "_" + iPlayer.ToString();
        LS_VERTICAL = LS_VERTICAL_ + "_" + iPlayer.ToString();
        RS_HORIZONTAL = RS_HORIZONTAL_ + "_" + iPlayer.ToString();
        RS_VERTICAL = RS_VERTICAL_ + "_" + iPlayer.ToString();

        LEFT_TRIGGER = LEFT_TRIGGER_ + "_" + iPlayer.ToString();
        RIGHT_TRIGGER = RIGHT_TRIGGER_ + "_" + iPlayer.ToString();


        // Names are built only once here, so editing a base name after Start does not change the
        // name that is actually read.
        A_BUTTON = A_BUTTON_ + "_" + iPlayer.ToString();
        B_BUTTON = B_BUTTON_ + "_" + iPlayer.ToString();
        X_BUTTON = X_BUTTON_ + "_" + iPlayer.ToString();
        Y_BUTTON = Y_BUTTON_ + "_" + iPlayer.ToString();
        RB_BUTTON = RB_BUTTON_ + "_" + iPlayer.ToString();

        JS_THRESHOLD = JS_THRESHOLD_;
        TRIGGER_THRESHOLD = TRIGGER_THRESHOLD_;

        SetButtonSkipFlags();
    }

    void SetButtonSkipFlags()
    {
        // Only an exactly empty base name sets a skip flag. A null name does not, since null is
        // not equal to string.Empty.
        if (A_BUTTON_ == string.Empty)
        {
            bSkipA = true;
        }
        else
        {
            bSkipA = false;
        }
        if (B_BUTTON_ == string.Empty)
        {
            bSkipB = true;
        }
        else
        {
            bSkipB = false;
        }
        if (X_BUTTON_ == string.Empty)
        {
            bSkipX = true;
        }
        else
        {
            bSkipX = false;
        }
        if (Y_BUTTON_ == string.Empty)
        {
            bSkipY = true;
        }
        else
        {
            bSkipY = false;
        }
        if (RB_BUTTON_ == string.Empty)
        {
            bSkipRB = true;
        }
        else
        {
            bSkipRB = false;
        }
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate () {
        // Sticks and triggers are sampled per physics step, so their stored values and the trigger
        // press edge change at the fixed rate rather than every rendered frame.
        UpdateJoystickInput();
        UpdateTriggerInput();
    }

    void UpdateJoystickInput()
    {
        LeftStickInput = CaptureJoystickInput(LS_HORIZONTAL, LS_VERTICAL);
        RightStickInput = CaptureJoystickInput(RS_HORIZONTAL, RS_VERTICAL);
    }

    void UpdateTriggerInput()
    {
        // Previous must be copied before the new capture. In the reverse order, previous would
        // equal current and IsTriggerPressed would never see an edge.
        TriggerInputPrevious[Triggers.Left] = TriggerInputCurrent[Triggers.Left];
        TriggerInputPrevious[Triggers.Right] = TriggerInputCurrent[Triggers.Right];

        // A trigger counts as down only when its raw value is at least TRIGGER_THRESHOLD. Smaller
        // magnitudes come back as 0, and negative readings fail the > 0 test.
        TriggerInputCurrent[Triggers.Left] = (CaptureTriggerInput(LEFT_TRIGGER) > 0) ? true : false;
        TriggerInputCurrent[Triggers.Right] = (CaptureTriggerInput(RIGHT_TRIGGER) > 0) ? true : false;
    }

    Vector2 CaptureJoystickInput(string JoystickNameX_, string JoystickNameY_)
    {
        float fJoystickInputX_;
        float fJoystickInputY_;
        Vector2 v2VectorInput_ = new Vector2(0, 0);

        fJoystickInputX_ = Input.GetAxis(JoystickNameX_);
        fJoystickInputY_ = Input.GetAxis(JoystickNameY_);

        // The dead zone is applied to each axis separately, with no rescaling. With a 0.3
        // threshold, a raw (0.2, 0.8) becomes (0, 0.8) and (0.5, 0.5) stays (0.5, 0.5).
        if (IsWithinThreshold(fJoystickInputX_, this.JS_THRESHOLD))
        {
            v2VectorInput_.x = fJoystickInputX_;
        }
        if (IsWithinThreshold(fJoystickInputY_, this.JS_THRESHOLD))
        {
            v2VectorInput_.y = fJoystickInputY_;
        }

        return v2VectorInput_;
    }

    float CaptureTriggerInput(string Name_)
    {
        float fTriggerInput = Input.GetAxis(Name_);

        if (IsWithinThreshold(fTriggerInput, this.TRIGGER_THRESHOLD))
        {
            return fTriggerInput;
        }
        else
        {
            return 0;
        }
    }

    //This input is for things like jumping, simple just-once-pressed things.
    bool CaptureButtonPressed(string ButtonName_)
    {
        return Input.GetButtonDown(ButtonName_);
    }

    //This input is for holding the button function, press once and call
    //This will be true for EVERY fixed frame button is held down.
    bool CaptureButtonHeld(string ButtonName_)
    {
        return Input.GetButton(ButtonName_);
    }

    //Once you let go of the button this returns true
    //Useful for wrapping things up once the button has been disengaged.
    bool CaptureButtonReleased(string ButtonName_)
    {
        return Input.GetButtonUp(ButtonName_);
    }

    bool IsWithinThreshold(float Number_, float Threshold_)
    {
        // The comparison is inclusive and ignores sign, so exactly 0.3 or -0.3 passes a 0.3
        // threshold.
        if (Mathf.Abs(Number_) >= Threshold_)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //---EXTERNAL CALL FUNCTIONS---//
    #region Practical Functions
        public Vector3 GetStick(string Name_)
        {
            // Matching is case-insensitive, and the stored Vector2 widens to a Vector3 with a z of
            // 0.
            if (Name_.ToUpper() == "LEFT")
            {
                return LeftStickInput;
            }
            else if (Name_.ToUpper() == "RIGHT")
            {
                return RightStickInput;
            }
            else
            {
                // An unknown name logs an error and Debug.Break pauses the editor; the caller
                // still gets a zero vector.
                Debug.LogError("Invalid joystick name in PlayerInput");
                Debug.Break();
            }
            return Vector3.zero;
        }
        public bool IsButtonPressed(string Name_)
        {
            string ButtonName = Name_;
            // Each branch also needs the button's skip flag to be false, so a skipped button falls
            // through as if it were unknown.
            if (ButtonName.ToUpper() == "A" && !bSkipA)
            {
                return CaptureButtonPressed(A_BUTTON);
            }
            else if(ButtonName.ToUpper() == "B" && !bSkipB)
            {
                return CaptureButtonPressed(B_BUTTON);
            }
            else if(ButtonName.ToUpper() == "X" && !bSkipX)
            {
                return CaptureButtonPressed(X_BUTTON);
            }
            else if(ButtonName.ToUpper() == "Y" && !bSkipY)
            {
                return CaptureButtonPressed(Y_BUTTON);
            }
            else if(ButtonName.ToUpper() == "RB" && !bSkipRB)
            {
                return CaptureButtonPressed(RB_BUTTON);
            }
            // Unlike IsButtonDown and IsButtonReleased, which just return false, a skipped or
            // unknown name here logs an error and pauses the editor.
            Debug.LogError("Button not set in PlayerInput");
            Debug.Break();
            return false;
        }

        public bool IsButtonDown(string Name_)
        {
            string ButtonName = Name_;
            if (ButtonName.ToUpper() == "A" && !bSkipA)
            {
                return CaptureButtonHeld(A_BUTTON);
            }
            else if (ButtonName.ToUpper() == "B" && !bSkipB)
            {
                return CaptureButtonHeld(B_BUTTON);
            }
            else if (ButtonName.ToUpper() == "X" && !bSkipX)
            {
                return CaptureButtonHeld(X_BUTTON);
            }
            else if (ButtonName.ToUpper() == "Y" && !bSkipY)
            {
                return CaptureButtonHeld(Y_BUTTON);
            }
            else if (ButtonName.ToUpper() == "RB" && !bSkipRB)
            {
                return CaptureButtonHeld(RB_BUTTON);
            }
            return false;
        }

        public bool IsButtonReleased(string Name_)
        {
            string ButtonName = Name_;
            if (ButtonName.ToUpper() == "A" && !bSkipA)
            {
                return CaptureButtonReleased(A_BUTTON);
            }
            else if (ButtonName.ToUpper() == "B" && !bSkipB)
            {
                return CaptureButtonReleased(B_BUTTON);
            }
            else if (ButtonName.ToUpper() == "X" && !bSkipX)
            {
                return CaptureButtonReleased(X_BUTTON);
            }
            else if (ButtonName.ToUpper() == "Y" && !bSkipY)
            {
                return CaptureButtonReleased(Y_BUTTON);
            }
            else if (ButtonName.ToUpper() == "RB" && !bSkipRB)
            {
                return CaptureButtonReleased(RB_BUTTON);
            }
            return false;
        }

        public bool IsTriggerPressed(string Side_)
        {
            string Side = Side_.ToUpper();
            if (Side == "LEFT")
            {
                // True only on the physics step where the trigger goes from up to down. Previous
                // false and current true gives true; on the next step both are true, so it stays
                // false until the trigger is released and pressed again.
                return !TriggerInputPrevious[Triggers.Left] && TriggerInputCurrent[Triggers.Left];
            }
            else if (Side == "RIGHT")
            {
                return !TriggerInputPrevious[Triggers.Right] && TriggerInputCurrent[Triggers.Right];
            }

            // A side other than left or right logs an error and pauses the editor before returning
            // false.
            Debug.LogError("Invalid Trigger Side in PlayerInput");
            Debug.Break();

            return false;
        }
    #endregion
} 
