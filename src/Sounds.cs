/// <summary>
/// Names each sound the game can refer to as one list of identifiers. No member has an explicit
/// value, so NoSound is 0 and is what an unset field holds. Each later member counts up by one, so
/// inserting or reordering members shifts every number after it.
/// </summary>
public enum Sounds { NoSound, Kill, GenericScream, BallPickup, Shoot, OutOfAmmo, Teleport, Stomp, HitWall, HitPlayer, 
                    JustForFun, EpicBattle, ArenaMusic, Player1Scream, Player2Scream, Player3Scream, Player4Scream, 
                    VictoryStamp, Woosh, TimerBeep, Whistle, RoundWin, Arena4, Magic, Interlude, CheerLoop, CheerSingle,
                    CheerSingle2, CheerSingle3, CheerSingle4, CheerSingle5, CheerSingle6, CheerSingle7, CheerSingle8,
                    CheerSingle9, CheerSingle10, CheerSingle11, CheerSingle12, CheerSingle13, CheerSingle14, CheerSingle15,
                    CheerSingle16, CheerSingle17, CheerSingle18, CheerSingle19, CheerSingle20, CheerSingle21, CheerSingle22,
                    CheerSingle23, PodiumMusic, Dodge, StompCrunch}
