using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// A place's camera (HouseCamera, ParkCamera, TravelCamera): Init makes it the active and the main
/// camera and puts it at its start position; SwitchMusic plays the music of its place. The moves are the place's own;
/// here they do nothing.
/// </summary>
public class BaseCam : MonoBehaviour
{
	/// <summary>
	/// Makes this camera the one the game's items and UI look through (GlobalParameters.ActCamera),
	/// then puts it at its start position.
	/// </summary>
	public void Init()
	{
		// A level has one main camera: the place's own (any other left tagged so is not one).
		foreach (Camera other in Camera.allCameras)
		{
			if (other.gameObject != gameObject && other.CompareTag("MainCamera"))
			{
				other.gameObject.tag = "Untagged";
			}
		}
		gameObject.tag = "MainCamera";
		GlobalParameters.Instance.ActCamera = transform;
		InitPosi();
	}

	/// <summary>
	/// Plays the music of the place, in place of the one playing (the same music goes on).
	/// </summary>
	public void SwitchMusic(Location location)
	{
		switch (location)
		{
			case Location.Park:
				AudioFactory.i.PlayMusic("Audio/Music/park");
				break;
			case Location.Travel:
				AudioFactory.i.PlayMusic("Audio/Music/travel");
				break;
			default:
				AudioFactory.i.PlayMusic("Audio/Music/lobby");
				break;
		}
	}

	public virtual void InitPosi()
	{
	}

	public virtual void MoveX(float delta)
	{
	}

	public virtual void MoveX2(float tar)
	{
	}

	public virtual void RevertX()
	{
	}

	public virtual void MoveY(float delta)
	{
	}

	public virtual void MoveY2(float tar)
	{
	}

	public virtual void RevertY()
	{
	}

	public virtual void MoveZ(float delta)
	{
	}

	public virtual void MoveZ2(float tar)
	{
	}
}
