/// <summary>
/// Kind of a card or goods. The server's card type (CardData.type) is AD_TYPE (0) or CHIP_TYPE (1);
/// PRIZE_TYPE marks a prize already won, shown with its prize code. COMMODITY_PROBABILIT_TYPE (probability
/// goods, the claimable kind) is the chip card: the recent-card view sends CHIP_TYPE to the prize panel,
/// which shows the claim button for this kind only. Used both as a type and as an int, so it converts
/// both ways.
/// </summary>
public struct GoodsType
{
    public const int AD_TYPE = 0;
    public const int CHIP_TYPE = 1;
    public const int COMMODITY_PROBABILIT_TYPE = CHIP_TYPE;
    public const int PRIZE_TYPE = 2;

    private int value;

    public static implicit operator GoodsType(int value)
    {
        GoodsType type;
        type.value = value;
        return type;
    }

    public static implicit operator int(GoodsType type)
    {
        return type.value;
    }
}
