using UnityEngine;

/* InputManager handles all the input from every possiable controller the game can have. It does NOT handle keyboard input yet
 * Feel free to add input here for new thumbsticks or buttons.
 * 
 * InputManager operates under a singleton design pattern, so only one instance of it will ever exist at a time. 
 * Any time the game wants to check for input, it must do so through this instance class so as to avoid multiple
 * input queries leading to inconsistent behavior
 * 
 * To properly get input from InputManager, referencing InputManager.Instance.* followed by the input command will check whatever
 * player is at PlayerNumber_ for that input.
 * 
 * Example:
 *  bool bFire = InputManager.Instance.IsButtonPressed(InputNames.RB, 1);
 *  This will check for Player 1's right bumper for being pressed
 *  
 *  If you are unsure how to follow a specific inputname, simply look at function GetInputName()
 * 
 */
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Set on quit so Instance returns null instead of creating a new object during shutdown.
    /// </summary>
    private static bool ApplicationIsQuitting = false;

    private enum Sides { Left, Right };

    /*
     * This is purely for convenience sake. This way you only need to type one string to get all the distinct inputs an xbox controller has in this game. 
     * 
     */
    readonly string LS_HORIZONTAL = "L_XAxis";
    readonly string LS_VERTICAL = "L_YAxis";
    readonly string RS_HORIZONTAL = "R_XAxis";
    readonly string RS_VERTICAL = "R_YAxis";
    readonly string A_BUTTON = "A";
    readonly string B_BUTTON = "B";
    readonly string Y_BUTTON = "Y";
    readonly string X_BUTTON = "X";
    readonly string RB_BUTTON = "RB";
    readonly string LB_BUTTON = "LB";
    readonly string START = "Start";
    readonly string BACK = "Back";
    readonly string LS_BUTTON = "LS";
    readonly string RS_BUTTON = "RS";
    readonly string LEFT_TRIGGER = "TriggersL";
    readonly string RIGHT_TRIGGER = "TriggersR";
    readonly string DPAD_HORIZONTAL = "DPad_XAxis";
    readonly string DPAD_VERTICAL = "DPad_YAxis";

    /*
     * These are the bounds for the joysticks and triggers.
     * 
     * JS_THRESHOLD means that inputs less than this value will be ignored entirely, great for when the control sticks don't reset back to origin.
     * Adjusting it higher makes the player deal with larger movements.
     * Adjusting it lower makes the player deal with smaller movement.
     * 
     * Adjusting TRIGGER_THRESHOLD is a similar story to JS_THRESHOLD. I don't know why i called it like that other than the fact that it was mimic to the JS_THRESHOLD and its purpose.
     */
    readonly float JS_THRESHOLD = 0.3f;
    readonly float TRIGGER_THRESHOLD = 0.3f;
    /*TriggerInputPrevious and TriggerInputCurrent are constant reference
     * to what the trigger input is doing on the current frame versus
     * the last frame. These two variables are constantly compared
     * to determine if the trigger was just pressed for that frame or not.
     * 
     * This is why IsTriggerPressed can only return true for 1 frame.
     */
    bool[][] TriggerInputsPrevious = new bool[4][];
    bool[][] TriggerInputsCurrent = new bool[4][];


    /*
     * ThumbstickInputs and DPadInputs are what the controls
     * will be run through to determine if the sticks have been moved on
     * the current frame
     *  First element is the left stick and second is the right stick
     */
    Vector2[][] ThumbstickInputs = new Vector2[4][];
    Vector2[] DPadInputs = new Vector2[4];


    /// <summary>
    /// Fills the inner arrays for four players, so player numbers 1 to 4 map to indices 0 to 3. Any
    /// other player number throws IndexOutOfRangeException in the getters.
    /// </summary>
    InputManager()
    {
        for (int i = 0; i < 4; i++)
        {
            ThumbstickInputs[i] = new Vector2[2];
            TriggerInputsCurrent[i] = new bool[2];
            TriggerInputsPrevious[i] = new bool[2];
            DPadInputs[i] = new Vector2();
        }
    }

    //Singleton design pattern
    private static InputManager instance = null;

    /// <summary>
    /// Uses an existing InputManager in the scene if there is one. Otherwise it creates a hidden
    /// GameObject that is not saved with the scene.
    /// </summary>
    public static InputManager Instance
    {
        get
        {
            if (instance == null)
            {
                if (ApplicationIsQuitting)
                {
                    return null;
                }
                instance = FindObjectOfType<InputManager>();
                if (instance == null)
                {
                    GameObject go = new GameObject();
                    go.hideFlags = HideFlags.HideAndDontSave;
                    instance = go.AddComponent<InputManager>();
                }
            }
            return instance;
        }
    }

    // Update is called once per frame
    public void Update () {
        UpdateThumbstickInput();
        // Triggers are cached per Update, so IsTriggerPressed and IsTriggerReleased are true for a
        // single frame.
        UpdateTriggerInput();
        UpdateDPadInput();
    }

    // Updates the joysticks for all players.
    // See function CaptureThumbstickInput to see how it works.
    void UpdateThumbstickInput()
    {
        int iPlayerNumber = 1;
        // The player number rises with the array position, so ThumbstickInputs[0] holds player 1
        // and ThumbstickInputs[3] holds player 4.
        foreach (Vector2[] stickStorage in ThumbstickInputs)
        {
            stickStorage[0] = CaptureThumbstickInput(InputNames.LeftStick, iPlayerNumber);
            stickStorage[1] = CaptureThumbstickInput(InputNames.RightStick, iPlayerNumber);
            iPlayerNumber++;
        }
    }

    // Updates the DPads for all players.
    // See function CaptureDPadInput to see how it works.
    void UpdateDPadInput()
    {
        for (int i = 1; i < 5; i++)
        {
            DPadInputs[i-1] = CaptureDPadInput(i);
        }
    }
    /*Updates the triggers for all players.
     * Triggers are different from joysticks in that they are buttons first and foremost, but you can also tell how
     * far they are pressed down. Most of the time this is irrelevant and you just do like the Bumper buttons.
     */
    void UpdateTriggerInput()
    {
        int iPlayerNumber = 1;
        // Must run before sampling. Sampling first would make previous equal current, and
        // IsTriggerPressed would never be true.
        SetPreviousFrameInput();
        foreach(bool[] triggerStorage in TriggerInputsCurrent)
        {
            // Only positive values past TRIGGER_THRESHOLD count as down. A negative reading, even
            // a large one, counts as not pressed.
            triggerStorage[0] = (CaptureTriggerInput(InputNames.LeftTrigger, iPlayerNumber) > 0) ? true : false;
            triggerStorage[1] = (CaptureTriggerInput(InputNames.RightTrigger, iPlayerNumber) > 0) ? true : false;
            iPlayerNumber++;
        }
        
    }
    
    /* Basically, sets prevous trigger inputs to be the last frames' inputs.
     * This is what allows things to tell whether or not the trigger was pressed or just down. Casting a lightning bolt requires
     * pressing the trigger AGAIN not just holding it down.
     */
    void SetPreviousFrameInput()
    {
        for (int i = 0; i < TriggerInputsCurrent.Length; i++)
        {
            for (int j = 0; j < TriggerInputsCurrent[i].Length; j++)
            {
                TriggerInputsPrevious[i][j] = TriggerInputsCurrent[i][j];
            }
        }
    }

    // Generates a Vector2 based upon the movement of the stick
    //The more the left stick is pressed along an axis, the higher the value that axis holds becomes.
    Vector2 CaptureThumbstickInput(InputNames InputName_, int PlayerNumber_)
    {
        string JoystickX_ = string.Empty;
        string JoystickY_ = string.Empty;

        if (InputName_ == InputNames.LeftStick)
        {
            JoystickX_ = LS_HORIZONTAL + "_" + PlayerNumber_.ToString();
            JoystickY_ = LS_VERTICAL + "_" + PlayerNumber_.ToString();
        }
        else if (InputName_ == InputNames.RightStick)
        {
            JoystickX_ = RS_HORIZONTAL + "_" + PlayerNumber_.ToString();
            JoystickY_ = RS_VERTICAL + "_" + PlayerNumber_.ToString();
        }
        Vector2 v2JoystickInput_ = new Vector2(Input.GetAxis(JoystickX_), Input.GetAxis(JoystickY_));
        if (v2JoystickInput_.magnitude >= this.JS_THRESHOLD)
        {
            // Radial dead zone with rescaling: the direction is kept and the length is mapped from
            // [0.3, 1] to [0, 1]. For example, a magnitude of 0.65 gives (0.65 - 0.3) / 0.7 = 0.5,
            // and 1 gives 1.
            v2JoystickInput_ = v2JoystickInput_.normalized * ((v2JoystickInput_.magnitude - this.JS_THRESHOLD) / (1 - this.JS_THRESHOLD));
        }
        else
        {
            v2JoystickInput_ = Vector2.zero;
        }
        return v2JoystickInput_;
    }

    Vector2 CaptureDPadInput(int PlayerNumber_)
    {
        string DPadXAxis = DPAD_HORIZONTAL + "_" + PlayerNumber_.ToString();
        string DPadYAxis = DPAD_VERTICAL + "_" + PlayerNumber_.ToString();
        Vector2 v2DPadInput = new Vector2(Input.GetAxis(DPadXAxis), Input.GetAxis(DPadYAxis));
        if (v2DPadInput.magnitude >= this.JS_THRESHOLD)
        {
            // Same rescaling as the sticks. A diagonal press reading (1, 1) has magnitude 1.414
            // and comes out at about (1.414 - 0.3) / 0.7 = 1.59 along the diagonal.
            v2DPadInput = v2DPadInput.normalized * ((v2DPadInput.magnitude - this.JS_THRESHOLD) / (1 - this.JS_THRESHOLD));
        }
        else
        {
            v2DPadInput = Vector2.zero;
        }
        return v2DPadInput;
    }
    //Returns a float of how much the trigger was pressed from 0 (not at all) to 1 (completely).
    float CaptureTriggerInput(InputNames Side_, int PlayerNumber_)
    {
        string TriggerSide = GetInputName(Side_, PlayerNumber_);
        float fTriggerInput = Input.GetAxis(TriggerSide);
        // Readings below the threshold become 0 rather than passing through as small values.
        if (IsWithinThreshold(fTriggerInput, this.TRIGGER_THRESHOLD))
        {
            return fTriggerInput;
        }
        return 0;
    }

    //Returns true if the button is pressed for only one frame, false otherwise.
    bool CaptureButtonPressed(string ButtonName_)
    {
        return Input.GetButtonDown(ButtonName_);
    }

    //Returns true for every frame that the button is down
    bool CaptureButtonDown(string ButtonName_)
    {
        return Input.GetButton(ButtonName_);
    }

    /*Returns true for only one frame, and only then under the circumstance that the button is NOT down currently
     * Imagine a spectrum here. There is a frame where the button is down, and then there is the NEXT frame where the
     * button is not down. On that very next frame the function is true. A frame ago the button was down, but now
     * the button is no longer pressed.
     */
    bool CaptureButtonReleased(string ButtonName_)
    {
        return Input.GetButtonUp(ButtonName_);
    }

    /// <summary>
    /// Inclusive bound: a value exactly at the threshold counts.
    /// </summary>
    bool IsWithinThreshold(float Number_, float Threshold_)
    {
        if (Mathf.Abs(Number_) >= Threshold_)
        {
            return true;
        }
        return false;
    }

    /* GetInputName takes an InputName
     * and returns a string equal to the name of that input followed by _ followed by the player number.
     * For instance, GetInputName(InputNames.A, 1) will return "A_1" which Unity 3D uses when it reads inputs.
     */
    string GetInputName(InputNames input_, int playerNumber_)
    {
        // Sticks and the DPad are not handled here; their axis names are built in
        // CaptureThumbstickInput and CaptureDPadInput. Passing them falls to the default case.
        switch (input_)
        {
            case InputNames.A:
                return A_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.B:
                return B_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.X:
                return X_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.Y:
                return Y_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.RB:
                return RB_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.LB:
                return LB_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.LeftTrigger:
                return LEFT_TRIGGER + "_" + playerNumber_.ToString();
            case InputNames.RightTrigger:
                return RIGHT_TRIGGER + "_" + playerNumber_.ToString();
            case InputNames.Start:
                return START + "_" + playerNumber_.ToString();
            case InputNames.Back:
                return BACK + "_" + playerNumber_.ToString();
            case InputNames.LeftStickButton:
                return LS_BUTTON + "_" + playerNumber_.ToString();
            case InputNames.RightStickButton:
                return RS_BUTTON + "_" + playerNumber_.ToString();
            default:
                Debug.LogError("Invalid Input Name");
                // Debug.Break pauses the editor but does not stop this method, which still returns
                // an empty name.
                Debug.Break();
                return string.Empty;
        }
    }

    //PLAYER INPUT FOR ONLY ONE PLAYER TO DETECT
    #region callingEachPlayerUnderThisClass
        /* The next few functions handle the external calls from other classes. 
         * The other classes are supposed to call these functions from the instance of InputManager.
         * This means they have to be public.
         * 
         * GetStick takes one of two values, LeftStick or RightStick. 
         * LeftStick means it will return the left thumbstick's Vector2 input. 
         * RightStick means it will return the right thumbstick's Vector2 input.
         * 
         * If some other value is given to GetStick, or we have screwed up somewhere behind the scenes (assuming you didn't call this class incorrectly)
         * it means something went horribly wrong and we DEFINITELY don't want to try and calculate the rest of this frame. So the game PAUSES completely.
         */
        public Vector2 GetStick(InputNames stickSide_, int PlayerNumber_)
        {
            if (stickSide_ == InputNames.LeftStick)
            {
                // PlayerNumber_ is 1-based. The value is the rescaled one cached in the last
                // Update, not a fresh reading.
                return ThumbstickInputs[PlayerNumber_ - 1][0];
            }
            else if (stickSide_ == InputNames.RightStick)
            {
                return ThumbstickInputs[PlayerNumber_ - 1][1];
            }
            else
            {
                Debug.LogError("Invalid thumbstick name in InputManager");
                Debug.Break();
            }
            return Vector2.zero;
        }

        public Vector2 GetDPad(int PlayerNumber_)
        {
            return DPadInputs[PlayerNumber_-1];
        }

        /* This function takes all the data we captured from the controls and produces a very simple direction that we can
         *  interpret and let the player's action be based off.
         *  In this game, the sticks are up/down reversed from expected.
         */
        public StickDirections[] GetStickDirection(InputNames stickSide_, int PlayerNumber_)
        {
            // Element 0 is horizontal and element 1 is vertical. The 0.5 test applies to the
            // rescaled value, so a straight push needs a raw magnitude of about 0.65.
            StickDirections[] direction = { StickDirections.None, StickDirections.None };
            if (stickSide_ == InputNames.LeftStick)
            {
                if (ThumbstickInputs[PlayerNumber_ - 1][0].x > 0.5f)
                {
                    direction[0] = StickDirections.Right;

                }
                else if (ThumbstickInputs[PlayerNumber_ - 1][0].x < -0.5f)
                {
                    direction[0] = StickDirections.Left;
                }
                if (ThumbstickInputs[PlayerNumber_ - 1][0].y > 0.5f)
                {
                    direction[1] = StickDirections.Down;
                }
                else if (ThumbstickInputs[PlayerNumber_ - 1][0].y < -0.5f)
                {
                    direction[1] = StickDirections.Up;
                }
            }
            else if (stickSide_ == InputNames.RightStick)
            {
                if (ThumbstickInputs[PlayerNumber_ - 1][1].x > 0.5f)
                {
                    direction[0] = StickDirections.Right;

                }
                else if (ThumbstickInputs[PlayerNumber_ - 1][1].x < -0.5f)
                {
                    direction[0] = StickDirections.Left;
                }
                if (ThumbstickInputs[PlayerNumber_ - 1][1].y > 0.5f)
                {
                    direction[1] = StickDirections.Down;
                }
                else if (ThumbstickInputs[PlayerNumber_ - 1][1].y < -0.5f)
                {
                    direction[1] = StickDirections.Up;
                }
            }
            return direction;
        }

        /* Same notion here as GetStickDirection, but for the DPad.
         */
        public StickDirections[] GetDPadDirection(int PlayerNumber_)
        {
            StickDirections[] direction = { StickDirections.None, StickDirections.None };
            // Compared against JS_THRESHOLD after rescaling, so a straight press needs a raw
            // reading above 0.3 + 0.3 * 0.7 = 0.51.
            if (DPadInputs[PlayerNumber_ - 1].x > JS_THRESHOLD)
            {
                direction[0] = StickDirections.Right;

            }
            else if (DPadInputs[PlayerNumber_ - 1].x < -JS_THRESHOLD)
            {
                direction[0] = StickDirections.Left;
            }
            // Unlike the sticks, positive y on the DPad maps to Up.
            if (DPadInputs[PlayerNumber_ - 1].y > JS_THRESHOLD)
            {
                direction[1] = StickDirections.Up;
            }
            else if (DPadInputs[PlayerNumber_ - 1].y < -JS_THRESHOLD)
            {
                direction[1] = StickDirections.Down;
            }
            return direction;
        }

        /* Returns whether or not we read any inputs on a specified joystick. 
         * This is based upon the amount of input and the JS_THRESHOLD. If input is not more than JS_THRESHOLD, 
         * then it assumes the stick was not used and returns false. Else, it returns true.
         */
        public bool IsStickUsed(InputNames stickSide_, int PlayerNumber_)
        {
            if (stickSide_ == InputNames.LeftStick)
            {
                // Greater than zero is enough because readings inside the dead zone were already
                // set to zero at capture.
                return ThumbstickInputs[PlayerNumber_-1][0].magnitude > 0;
            }
            else if (stickSide_ == InputNames.RightStick)
            {
                return ThumbstickInputs[PlayerNumber_-1][1].magnitude > 0;
            }
            else
            {
                Debug.LogError("Invalid joystick name in InputManager");
                Debug.Break();
            }
            return false;
        }

        public bool IsDPadUsed(int PlayerNumber_)
        {
            return DPadInputs[PlayerNumber_-1].magnitude > 0;
        }

        /* These functions all do pretty much the same thing. They take an InputName and then try and 
         * get data for the specified... err... data. Direction in IsButtonDown direction, moment of action in IsButtonPressed,
         * release for IsButtonReleased, value of pressed for IsTriggerPressed, yadda yadda. It all comes more or less back to an
         * input direction. So these functions will cause that input location to "return".
         */
        public bool IsButtonPressed(InputNames Name_, int PlayerNumber_)
        {
            // Buttons are read from Unity on each call rather than from a per-frame cache like
            // sticks and triggers.
            return CaptureButtonPressed(GetInputName(Name_, PlayerNumber_));
        }

        public bool IsButtonDown(InputNames Name_, int PlayerNumber_)
        {
            return CaptureButtonDown(GetInputName(Name_, PlayerNumber_));
        }

        public bool IsButtonReleased(InputNames Name_, int PlayerNumber_)
        {
            return CaptureButtonReleased(GetInputName(Name_, PlayerNumber_));
        }

        public bool IsTriggerPressed(InputNames stickSide_, int PlayerNumber_)
        {
            if (stickSide_ == InputNames.LeftTrigger)
            {
                // Pressed means up in the previous Update and down in the current one.
                return (!TriggerInputsPrevious[PlayerNumber_ - 1][(int)Sides.Left] && TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Left]);
            }
            else if (stickSide_ == InputNames.RightTrigger)
            {
                return (!TriggerInputsPrevious[PlayerNumber_ - 1][(int)Sides.Right] && TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Right]);
            }
            else
            {
                Debug.LogError("Invalid Trigger Side in InputManager");
                Debug.Break();
            }
            return false;
        }

        public bool IsTriggerReleased(InputNames stickSide_, int PlayerNumber_)
        {
            if (stickSide_ == InputNames.LeftTrigger)
            {
                // Released is the mirror: down in the previous Update and up in the current one.
                return (!TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Left] && TriggerInputsPrevious[PlayerNumber_ - 1][(int)Sides.Left]);
            }
            else if (stickSide_ == InputNames.RightTrigger)
            {
                return (!TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Right] && TriggerInputsPrevious[PlayerNumber_ - 1][(int)Sides.Right]);
            }
            else
            {
                Debug.LogError("Invalid Trigger Side in InputManager");
                Debug.Break();
            }
            return false;
        }

        public bool IsTriggerDown(InputNames stickSide_, int PlayerNumber_)
        {
            if (stickSide_ == InputNames.LeftTrigger)
            {
                return TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Left];
            }
            else if (stickSide_ == InputNames.RightTrigger)
            {
                return TriggerInputsCurrent[PlayerNumber_ - 1][(int)Sides.Right];
            }
            else
            {
                Debug.LogError("Invalid Trigger Side in InputManager");
                Debug.Break();
            }
            return false;
        }
    #endregion
    private void OnApplicationQuit()
    {
        ApplicationIsQuitting = true;
        // Together with ApplicationIsQuitting, this stops a late Instance access from creating a
        // replacement.
        Destroy(this);
    }
}
