/// <summary>
/// The player's gender, as chosen on the naming screen (0 to 2).
/// </summary>
public enum XingBie
{
    Nan,    //男
    Nv,     //女
    BaoMi   //保密
}
