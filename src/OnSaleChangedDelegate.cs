/// <summary>
/// The bag's sale state changed (BagItemAttr.onSaleChanged).
/// </summary>
public delegate void OnSaleChangedDelegate(bool isSale);
