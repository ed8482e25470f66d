using UnityEngine;
using System;

/// <summary>Singleton for managing the various game systems and logic</summary>
public class GameManager{

	//Fields
	/// <summary>Backing field for the singleton property.</summary>
	private static GameManager instance = null;

	public float AimSmoothness = 20f;
	public int gunNum = 1;

	//Extra Variables
	#region state variables
	public bool b_IsTimeEnable = false;
	public bool b_ExitDialogEnable = false;
	public bool firstTime = false;
	public bool mobileControls = false;
	public int remainingTarget;
	#endregion

	public float threatBarLimit = 0.4f;

	public bool targetDead = false;
	public int runTargetDead;
	public bool firsttimetag = true;
	public bool showtag = false;
	public int countRates = 0;

	public bool FadeProcess = false;

	public bool isPlayerDead = false;

	public int checkPointCounter = 0;

	public bool allCheckPoints = false;

	public int GameChances = 0;


	public bool LevelCompleteAd = false;

	public float heliTopSpeed = 1000f;

	public Vector3 hoverBoardRespawnPos = Vector3.zero;
	public Vector3 hoverBoardRespawnRot = Vector3.zero;

	public bool addForceOnPlayer = true;
	
	public Texture2D texture;

	public bool IsServerAdShowed = false;
	/// <summary>
	/// These start as empty strings, not null, so callers may compare them without a null check.
	/// </summary>
	public string boolyesno = String.Empty;
	public string link = String.Empty;

	/// <summary>
	/// Private constructor, cannot be accessed outside this class.
	/// </summary>
	private GameManager(){
	}

	/// <summary>
	/// Gets the single instance of GameManager.
	/// </summary>
	public static GameManager Instance {
		// Created lazily on first access, then shared; as a plain class it is not destroyed on
		// scene loads, so every field persists for the whole run.
		get {
			if (instance == null) {
				instance = new GameManager ();
			}
			return instance;
		}
	}
}
