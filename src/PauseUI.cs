/*
 * Pause panel with no behaviour beyond UIComponent's shared startup.
 */
using UnityEngine;
using TMPro;

public class PauseUI : UIComponent
{
	public override void Start()
	{
		base.Start();
	}
}
