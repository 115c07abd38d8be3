namespace OBTAVEL_Prototype
{
	/// <summary>
	/// The game's scenes; each name is the exact name of the scene that SceneLoader loads.
	/// </summary>
	public enum Scenes
	{
		MainMenu,
		Cabinet,
		Corridor,
		Lift,
		DentistsCabinetPatients,
		DentistsCabinet
	}
}
