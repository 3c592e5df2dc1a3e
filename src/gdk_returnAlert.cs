/// <summary>
/// Enums for ball and level state, plus BattleEvent.Attack at 10000.
/// </summary>
public enum BallState { Ready, Battle, Bore, BACK, SLEEP, NONE }
public enum LevelState { life, pause, die }
public enum BattleEvent { Attack = 10000 }
