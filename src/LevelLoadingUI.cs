/// <summary>
/// The level loading panel that RequestLoadSceneByID opens for the scene at
/// GlobalParameters.EnterScenePath.
/// </summary>
public class LevelLoadingUI : YxBaseUI
{
}
