/*
 * Shows a bulb's on/off state and its solution-step number. Each property setter stores the value
 * and updates the scene immediately: setting IsOn swaps which of the two sprite objects is active,
 * and setting StepOfSolution to 0 hides the label, while any other value shows it with that
 * number.
 */
using UnityEngine;

public class MyBulbManager : MonoBehaviour
{

	public BulbType bulbType;

	public GameObject SpriteOn;
	public GameObject SpriteOff;
	public GameObject labelStepOfSolution;

	private bool _IsOn;
	public bool IsOn
	{
		get
		{
			return _IsOn;	
		}
		set 
		{
			_IsOn = value;
			ChangeImage();
		}
	}


	private int _StepOfSolution;
	public int StepOfSolution
	{
		get
		{
			return _StepOfSolution;
		}
		set
		{
			_StepOfSolution = value;
			ChangeStepOfSolution();
		}
	}

	private void ChangeImage()
	{
		if(_IsOn)
		{
			SpriteOn.SetActive(true);
			SpriteOff.SetActive(false);
		}
		else
		{
			SpriteOn.SetActive(false);
			SpriteOff.SetActive(true);
		}
	}

	private void ChangeStepOfSolution()
	{
		
		if(_StepOfSolution == 0)
		{
			labelStepOfSolution.SetActive(false);
		}
		else
		{
			labelStepOfSolution.SetActive(true);

			labelStepOfSolution.GetComponentInChildren<UILabel>().text = _StepOfSolution.ToString();
		}

		 Debug.Log("StepOfSolution: " + _StepOfSolution);
	}



}
