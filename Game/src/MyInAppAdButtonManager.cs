/*
 * Fills one entry of the in-app ad list. The order, name and description setters write to the
 * child UILabels at indices 0, 1 and 2 of GetComponentsInChildren, so the prefab's label order
 * must match. Setting appIcon starts a coroutine that downloads the image from the icon folder
 * into the child UITexture. appURL is only stored, for the click handler.
 */
using UnityEngine;
using System.Collections;

public class MyInAppAdButtonManager : MonoBehaviour 
{
	private string _order;
	public string appOrder
	{
		set{
			_order = value;
			UILabel[] uilabels = gameObject.GetComponentsInChildren<UILabel>();
			uilabels[0].text = _order;
		}
		get{
			return _order;
		}
	}

	private string _icon;
	public string appIcon
	{
		set{
			_icon = value;
			StartCoroutine(ChangeIcon());
		}
		get{
			return _icon;
		}
	}

	private string _name;
	public string appName
	{
		set{
			_name = value;
			UILabel[] uilabels = gameObject.GetComponentsInChildren<UILabel>();
			uilabels[1].text = _name;
		}
		get{
			return _name;
		}
	}

	private string _description;
	public string appDescription
	{
		set{
			_description = value;
			UILabel[] uilabels = gameObject.GetComponentsInChildren<UILabel>();
			uilabels[2].text = _description;
		}
		get{
			return _description;
		}
	}

	private string _url;
	public string appURL
	{
		set{
			_url = value;
		}
		get{
			return _url;
		}
	}

	IEnumerator ChangeIcon() 
	{

		string iconURL = MyGameConstants.IN_APP_AD_ICON_FOLDER + _icon;
		WWW www = new WWW(iconURL);
		yield return www;

		UITexture texture_icon = gameObject.GetComponentInChildren<UITexture>();
		texture_icon.mainTexture = www.texture;
	}
}
