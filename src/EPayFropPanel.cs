/// <summary>
/// Declares a panel choice and payment channel codes 0 to 4.
/// </summary>
public enum PayFropPanel
{
    None,
    SignPanel,
}

public enum PayType
{
    NormalPay = 0,
    GooglePay = 1,
    MolPay = 2,
    MyCardPay = 3,
    MolDPay = 4,
}
