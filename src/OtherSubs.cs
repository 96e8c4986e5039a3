/// <summary>
/// The sub types (BaseItem.Sub) of the other items (ItemTypes.ITEM), the cards: 60500001 is a bag
/// cell card (sub 5).
/// </summary>
public enum OtherSubs
{
    jidingka = 1,
    zhaogengka = 2,
    chuangkouka = 3,
    cangkuka = 4,
    BagCell = 5,
    DoubleExp = 6,
    KidCard = 7,
    SuperVip = 8,
}
