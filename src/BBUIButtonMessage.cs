/*
 * Forwards UI events from this object to a named method on a target. The event matching the chosen
 * Trigger calls Send, which passes this object as the SendMessage argument, so a single receiver
 * can switch on button names. With isAutoFindTarget, the target is found by tag on enable and
 * polled every 0.2 s until it exists.
 */
using UnityEngine;
using System;

public class BBUIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
OnDoubleClick,
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;
public bool isAutoFindTarget;
public string GameObjectReceiverTAG= "GameController";
public string FunctionToCall = "myFunction";
    bool mStarted = false;
    public string  mapSceneToLoad = String.Empty;

void checkForTarget (){

            // Runs repeatedly via InvokeRepeating and stops itself once an object with the tag
            // exists.
            target = GameObject.FindGameObjectWithTag (GameObjectReceiverTAG);
            if (target) {
                CancelInvoke("checkForTarget");
            }

    }

    void Start() { mStarted = true; }
    
    void OnDisable() {
        // Stops polling while disabled; OnEnable restarts it if the target is still missing.
        CancelInvoke("checkForTarget");
    }

    void OnEnable ()
    {
        if(isAutoFindTarget){
            // Auto-find overrides any inspector functionName with FunctionToCall.
            functionName = FunctionToCall;
            target = GameObject.FindGameObjectWithTag (GameObjectReceiverTAG);
            if (target == null) {
            InvokeRepeating ("checkForTarget", .2f, .2f);
        }
        }
        // mStarted prevents a hover refresh before Start. Once Start has run, re-enabling resends
        // the current highlight state, so hover triggers stay in sync.
        if (mStarted)
            OnHover(UICamera.IsHighlighted(gameObject));
    }

    void OnHover (bool isOver)
    {
        if (enabled)
        {
            // && binds tighter than ||, so this reads as (over and OnMouseOver) or (not over and
            // OnMouseOut).
            if (isOver && trigger == Trigger.OnMouseOver || !isOver && trigger == Trigger.OnMouseOut)
                Send();
        }
    }

    void OnPress (bool isPressed)
    {
        if (enabled)
        {
            if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
                Send();
        }
    }

    void OnSelect (bool isSelected)
    {
        // Deselection is always forwarded as a hover-out, but selection counts as a hover only
        // under the controller scheme.
        if (enabled && (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller))
            OnHover(isSelected);
    }

     void OnClick ()
                {
                if (enabled && trigger == Trigger.OnClick)
                Send();
        }

    void OnDoubleClick ()
                {
                if (enabled && trigger == Trigger.OnDoubleClick)
                Send();
        }
    
    /// <summary>
    /// A missing target is searched for by tag even when isAutoFindTarget is false. If none is
    /// found, the message goes to this object itself. Nothing is sent when functionName is empty,
    /// and DontRequireReceiver suppresses the error when no method matches.
    /// </summary>
    void Send()
    {
        if(target){

        }
        else{
            Debug.Log(" target ---------->> NULL ");
            target = GameObject.FindGameObjectWithTag(GameObjectReceiverTAG);
        }
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            // GetComponentsInChildren includes the target's own transform, so the target also gets
            // the message, once per object in the hierarchy.
            Transform[] transforms = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                Transform t = transforms[i];
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
