public enum TRAP_TYPE
{
    /// <summary>
    /// Later members count up from 1000, so ELECTRICITY_A is 1001 and TURRET_A is 1003.
    /// </summary>
    MASHER = 1000,
    ELECTRICITY_A,
    FLAME_A,
    TURRET_A,
}
