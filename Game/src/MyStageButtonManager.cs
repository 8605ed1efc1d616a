/*
 * Drives a stage button's UI: setting StageText, StageProgressValue or StageProgressBarText stores
 * the value and immediately pushes it to the first child UILabel, the first child UISlider, or the
 * assigned progressBarText label.
 */
using System;
using UnityEngine;

public class MyStageButtonManager: MonoBehaviour{

	private String _StageText;
	private float _StageProgressValue;
	private String _StageProgressBarText;
	
	public UILabel progressBarText;

	private Boolean _Solved;

	/// <summary>
	/// Write-only; the stored flag is not read anywhere in this class.
	/// </summary>
	public Boolean Solved{
		set { _Solved = value; }
	}

	public String StageText{
		set { _StageText = value; ChangeStageText(); }
		get { return _StageText; }
	}
	
	public float StageProgressValue{
		set { _StageProgressValue = value; ChangeProgressValue(); }
		get { return _StageProgressValue; }
	}

	public String StageProgressBarText{
		set { _StageProgressBarText = value; ChangeProgressBarText(); }
		get { return _StageProgressBarText; }
	}

	private void ChangeStageText(){
		gameObject.GetComponentInChildren<UILabel>().text = _StageText;
	}

	private void ChangeProgressValue(){
		gameObject.GetComponentInChildren<UISlider>().value = _StageProgressValue;
	}

	private void ChangeProgressBarText(){
		progressBarText.text = _StageProgressBarText;
	}
}
