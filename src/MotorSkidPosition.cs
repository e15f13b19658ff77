/*
 * Marks trigger zones that post a single "MotorSkid" notification when the player enters while the
 * linked door is open. Each zone adds itself to a shared static list on Start and disables itself
 * after firing, and ResetSkipPosition re-enables all listed zones and resets their doors.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotorSkidPosition : MonoBehaviour {

	public DoorTrigger targetDoorTrigger;
	public Transform targetTransformPosition;
	public static List<MotorSkidPosition> skipPositions = new List<MotorSkidPosition>();
    //==================================● BEGIN INITIALIZATION ●====================================
    public static void ResetSkipPosition() {
        // Destroyed zones compare equal to null and are dropped from the static list.
        skipPositions.RemoveAll(p => p == null);
        for (int i = 0; i < skipPositions.Count; i++)
        {
            if(skipPositions[i] != null)
            {
                skipPositions[i].enabled = true;
                skipPositions[i].targetDoorTrigger.ResetDoorState();
            }
        }
    }
    //==================================● END INITIALIZATION ●====================================
    
    //-------------------------------------------------------------------------------------------------------
    // Use this for initialization
    void Start () {
        skipPositions.Add(this);
	}

    //---------------------------------------------------------------------------------------------------------
    private void OnTriggerEnter(Collider other)
    {
        // Unity still delivers trigger callbacks to disabled components, so the enabled check is
        // what keeps a fired zone silent.
        if(enabled && targetDoorTrigger.inOpenFlag)
        {
            // Checks the collider's root object, so a child collider of the player counts too.
            if (other.transform.root.gameObject.tag == "Player")
            {
                NotificationCenter.DefaultCenter.PostNotification(this, "MotorSkid");
                // Stays off until ResetSkipPosition re-enables it.
                enabled = false;
            }
        }
    }
	//---------------------------------------------------------------------------------------------------------
}
