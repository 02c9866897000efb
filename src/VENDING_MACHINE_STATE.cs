/// <summary>
/// Four vending machine choices: cash, armour, speed and quick repair.
/// </summary>
public enum VENDING_MACHINE_STATE
{
    CASH,
    ARMOUR,
    SPEED,
    QUICK_REPAIR,
}
