/// <summary>
/// Kinds of enemy; TutorialScript passes FireElemental and CrackedPotterSpider to
/// EnemyHoleScript.CreateEnemy.
/// </summary>
public enum EnemyTypes
{
    Simple,
    AirElemental,
    FireElemental,
    WaterElemental,
    EarthElemental,
    PotterSpider,
    Standard8Spider,
    Standard7Spider,
    CrackedPotterSpider,
    Grandma,
    GrandmaKiller,
    GrandmaUndead
}
