/// <summary>
/// The sub types (BaseItem.Sub) of placed items that behave in a way of their own (PaintItemSrc):
/// the numbers are the sub type bits of their item ids (42a... is a wallpaper, 42c... a yard toy).
/// </summary>
public enum PaintSubs
{
    Bath = 24,
    Ceiling = 25,
    Electricalappliances = 26,
    WindowCurtain = 28,
    PhotoAlbum = 29,
    ImageDisplay = 30,
    VideoSurveillance = 31,
    MagicPortraitBike = 34,
    MagicPortraitCar = 35,
    SwimRing = 36,
    StarLight = 37,
    GroundPillow2 = 38,
    Petcustomhouse = 39,
    Springbedcustomhouse = 40,
    Wallpaper = 42,
    YardToys = 44,
    Interphone = 45,
}
