using System;
using UnityEngine;

/// <summary>
/// Like MyStageButtonManager: setting a property updates the button's label or its solved mark.
/// </summary>
public class MyLevelButtonManager: MonoBehaviour{

	private String _LevelText;
	private Boolean _IsSolvedLevel;

	public GameObject SolvedMark;

	public String LevelText{
		set { _LevelText = value; gameObject.GetComponentInChildren<UILabel>().text = _LevelText; }
		get { return _LevelText; }
	}

	public Boolean IsSolvedLevel{
		set { _IsSolvedLevel = value; SolvedMark.SetActive(_IsSolvedLevel); }
		get { return _IsSolvedLevel; }
	}
}
