// Game Layer定义

public class GameLayer
{
    /// <summary>
    /// Physics layer indices 8 to 23; they must match the project's layer settings.
    /// </summary>
    public const int Player = 8;
    public const int Enemy = 9;
    public const int SquadController = 10;
    public const int Trigger = 11;
    public const int BulletCollideDummy = 12;
    public const int BulletCollideReal = 13;
    public const int EnemyInputCollider = 14;
    public const int Ground = 15;
    public const int Scene = 16;
    public const int Pet = 17;
    public const int Prop = 18;
    public const int OccupyPoint = 19;
    public const int Grass = 20;
    public const int HealColliderPlayer = 21;
    public const int HealColliderEnemy = 22;
    public const int Wall = 23;

    /// <summary>
    /// Sprite sorting layers, a separate numbering from the physics layers above.
    /// </summary>
    public const int SpriteLayerBG = 1;
    public const int SpriteLayerBG2 = 2;
    public const int SpriteLayerBG3 = 3;
    public const int SpriteLayerBG4 = 4;
    public const int SpriteLayerIndicate = 5;
    public const int SpriteLayerIndicate2 = 6;
    public const int SpriteLayerActor = 7;

    //Masking
    public const int BitPlayer         = 1 << Player; // 256
    public const int BitEnemy          = 1 << Enemy; // 512
    public const int BitSquad          = 1 << SquadController;   // 1024
    public const int BitEnemyInputCollider          = 1 << EnemyInputCollider;   // 16384
    /// <summary>
    /// Equals 65536, since Scene is layer 16.
    /// </summary>
    public const int BitScene = 1 << Scene;


    public const int BitPlayerAndScene = BitPlayer | BitScene;
}
