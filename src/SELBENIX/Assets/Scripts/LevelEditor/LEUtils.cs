using System;
using UnityEngine;

/// <summary>
/// Unity stores enum fields as integers, so inserting or reordering members in these enums changes
/// what saved values mean.
/// </summary>
public enum Arenas {
    NoArena,
    Gartatia_Level1,
    Gartatia_Level3,
    Gartatia_Level4,

    /// <summary>
    /// Must stay last. Counting NoArena, its value is 4.
    /// </summary>
    Number      // The total number of arenas, useful for looping purposes
}
public enum Axes {
    Horizontal,
    Vertical
}
public enum BallTypes {
    NoBall,
    Regular,
    Bomb,
    Goo,
    BlackHole,
    Bouncy
}
public enum Balls {
    NoBalls,
    Dodgeballs,
    Bomb,
    Goo,
    Black_Hole,
    Bouncy,

    /// <summary>
    /// Must stay last. Counting NoBalls, its value is 6.
    /// </summary>
    Number      // The total number of balls, useful for looping purposes
}
public enum InputNames {
    LeftStick,
    RightStick,
    RightStickButton,
    LeftStickButton,

    // Buttons
    A, B, X, Y,

    // Triggers
    LB, RB,

    LeftTrigger,
    RightTrigger,

    //Unmapped Buttons
    Start,
    Back,

    // Unmapped DPad (Just use leftstick for now)
    Dpad
}
public enum ParticleTypes {
    Portal,
    BallDormant,
    BallTrail,
    BallHit,
    Stomp,
    Explosion
}
public enum PlayerMods {
    NoMods,
    Normal,
    Giant,
    Mini,
    Floaty,
    High_Jump,
    Hyper,
    
    /// <summary>
    /// Must stay last. Counting NoMods, its value is 7.
    /// </summary>
    Number              // The total number of player mods, useful for looping purposes
}
public enum PlayerStates {
    Idle,
    Walking,
    Falling,
    Jumping,
    StartCharge,
    Charging,
    Shooting,
    ShootingHook,
    Zipping,
    Teleporting,
    Dodging
}
public enum PowerupAbilities {

    None,
    LevelRotation
}
public enum RotateBehavior {
    Single,
    Continuous,
    Unlimited
}
public enum Rules {
    NoRules,
    FreeForAll,
    TeamDeathMatch,
    /// <summary>
    /// Counts NoRules too, so its value is 3.
    /// </summary>
    Number
}
public enum SoundType {
    NotSet, 
    Music, 
    SFX 
}
