/*
 * Checks, through the ranking button of the loaded MainMenu, that BBUIButtonMessage calls the
 * named method on its target only on the trigger it is set to, also on the target's children when
 * includeChildren is on, and on a receiver found by its tag. A Hits component records the sending
 * button's name for each call, so each count builds on the calls made in the steps before it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonMessageTests : GameTest
{
	class Hits : MonoBehaviour
	{
		public readonly List<string> from = new List<string>();
		void Hit(GameObject button) { from.Add(button.name); }
	}

	[Fact]
	public void ButtonSendsOnItsTriggerToItsTargetChildrenOrTaggedReceiver()
	{
		PlayerPrefs.SetString("PlayerNickName", "Alice");
		Do("load MainMenu");
		GameObject button = GameObject.Find("BUTTON_RANKING");
		BBUIButtonMessage message = button.GetComponent<BBUIButtonMessage>();
		Hits hits = new GameObject("Receiver").AddComponent<Hits>();
		GameObject child = new GameObject("ReceiverChild");
		child.transform.parent = hits.transform;
		Hits childHits = child.AddComponent<Hits>();
		message.target = hits.gameObject;
		message.functionName = "Hit";

		message.trigger = BBUIButtonMessage.Trigger.OnRelease;
		button.SendMessage("OnPress", true);
		Assert.Empty(hits.from);
		button.SendMessage("OnPress", false);
		Assert.Single(hits.from);
		message.trigger = BBUIButtonMessage.Trigger.OnMouseOut;
		button.SendMessage("OnHover", true);
		button.SendMessage("OnSelect", false);
		Assert.Equal(2, hits.from.Count);
		message.trigger = BBUIButtonMessage.Trigger.OnMouseOver;
		button.SendMessage("OnSelect", true);
		Assert.Equal(2, hits.from.Count);
		// Under the touch scheme a select gave no call; only under the controller scheme does it
		// count, and the scheme is put back straight after.
		UICamera.currentScheme = UICamera.ControlScheme.Controller;
		button.SendMessage("OnSelect", true);
		UICamera.currentScheme = UICamera.ControlScheme.Touch;
		Assert.Equal(3, hits.from.Count);
		message.trigger = BBUIButtonMessage.Trigger.OnDoubleClick;
		Do("click BUTTON_RANKING");
		button.SendMessage("OnDoubleClick");
		Assert.Equal(4, hits.from.Count);
		Assert.True(Shown("BaseMenuWindow"));

		message.trigger = BBUIButtonMessage.Trigger.OnClick;
		message.includeChildren = true;
		Do("click BUTTON_RANKING");
		Assert.Equal(5, hits.from.Count);
		Assert.Equal(new[] { "BUTTON_RANKING" }, childHits.from);

		// A receiver found by its tag once it appears.
		BBUIButtonMessage late = new GameObject("LateButton").AddComponent<BBUIButtonMessage>();
		late.GameObjectReceiverTAG = "Receiver";
		late.FunctionToCall = "Hit";
		late.isAutoFindTarget = true;
		late.enabled = true;
		// AddComponent already ran Awake and OnEnable before these fields were set; switching the
		// object off and on runs OnDisable and then OnEnable again with them in place.
		late.gameObject.SetActive(false);
		late.gameObject.SetActive(true);
		hits.tag = "Receiver";
		Do("wait 0.3", "click LateButton");
		Assert.Equal(6, hits.from.Count);
	}
}
