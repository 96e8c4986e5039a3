/// <summary>
/// A change of a yes/no state (BagItem.UsedPropertyChanged).
/// </summary>
public delegate void VoidBoolDelegate(bool val);
