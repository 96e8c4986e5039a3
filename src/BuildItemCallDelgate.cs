/// <summary>
/// Called by ItemFactory once an item's model is loaded: param holds the model and the build's
/// own parameters.
/// </summary>
public delegate void BuildItemCallDelgate(object param);
