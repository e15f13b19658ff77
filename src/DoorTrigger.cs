/*
 * Opens a door through UI tweens when a qualifying car enters this trigger, and closes it when the
 * car leaves. Both events go through TriggerCondition. It accepts only a non-trigger collider
 * whose root object is on the named layer and has "car" in its name, and only while this door lies
 * near an active finish point. ToggleDoorState prefers the tween arrays and falls back to a named
 * tween. It sets inOpenFlag only when one of them ran, and that flag stops enter and exit from
 * repeating. On entry, the player's motorcycle is also slowed when it faces against the trigger's
 * up axis.
 */
using UnityEngine;

//*****************************************
//开关门触发器
//*****************************************
public class DoorTrigger : MonoBehaviour {
	//[参数]
    public string targetLayerName;
    public string openDoorName;
    public string closeDoorName;
    public UITween[] showTweens;
    public UITween[] hideTweens;

    public float currentFinalPointDistance;
    /// <summary>
    /// This is a horizontal limit on the distance from this door, not from the car, to the finish
    /// point. With the default, a door 30 units away reacts and one 36 units away does not.
    /// </summary>
    public float finalPointMaxDistance = 36;
    public bool inOpenFlag = false;
    public float maxSpeed = 2;

	//构造方法
	public DoorTrigger() {

	}

	//Start方法
	void Start () {
        
    }
    
	//Update方法
	void Update () {
        
    }

    //碰撞检测
    void OnTriggerEnter(Collider other) {
        // While the door is open, further entries, such as another collider of the same car, are
        // ignored.
        if (!inOpenFlag && TriggerCondition(other)) {
            this.ToggleDoorState(true);
            //是否为玩家
            RMCRealisticMotorcycleController playerCar = CarParkGameRule.instanse.userCar;
            // Only the player's vehicle, matched by its root transform, is slowed.
            if (other.transform.root == playerCar.transform) {
                float tempAngle = Vector3.Angle(playerCar.transform.forward, this.transform.up);
                // An angle above 90 degrees means the vehicle points against the trigger's up
                // axis. For example, 120 degrees applies the cap and 60 does not.
                if (tempAngle > 90) {
                    if (playerCar.GetRigid.velocity.magnitude > maxSpeed) {
                        // Only the magnitude is clamped and the direction is kept. A speed of 5
                        // with maxSpeed 2 becomes 2 along the same heading.
                        playerCar.GetRigid.velocity = playerCar.GetRigid.velocity.normalized * maxSpeed;
                    }
                }
            }
        }
    }
    //开门触发条件
    public bool TriggerCondition(Collider other) {
        //目标层级
        if (other.transform.root.gameObject.layer == LayerMask.NameToLayer(targetLayerName) && !other.isTrigger && other.transform.root.name.Contains("car")) {
            //停车场终点条件
            if (CarParkGameRule.instanse.finalPoint == null || !CarParkGameRule.instanse.finalPoint.activeSelf) {
                // A missing or inactive finish point makes every collider fail, so the door
                // neither opens nor closes.
                return false;
            }
            //距离停车场终点条件
            Vector3 finalDis = this.gameObject.transform.position - CarParkGameRule.instanse.finalPoint.transform.position;
            // The height difference is dropped so that only the ground-plane distance counts.
            finalDis.y = 0;
            currentFinalPointDistance = finalDis.magnitude;
            if (currentFinalPointDistance < finalPointMaxDistance) {
                return true;
            }
            return false;
        }
        return false;
    }
    //离开关门
    void OnTriggerExit(Collider other) {
        // Closing needs the same condition, so if the finish point is deactivated while a car is
        // inside, the door stays open.
        if (inOpenFlag && TriggerCondition(other)) {
            this.ToggleDoorState(false);
        }
    }
    //重置门状态
    public void ResetDoorState() {
        // Every tween is put straight into its hidden state without animating, and the flag is
        // cleared whatever the tweens do.
        inOpenFlag = false;
        for (int i = 0; i < this.showTweens.Length; i++) {
            this.showTweens[i].SetHide();
        }
        for (int i = 0; i < this.hideTweens.Length; i++) {
            this.hideTweens[i].SetHide();
        }
        if (!string.IsNullOrEmpty(this.closeDoorName)) {
            UITween.SetTweenHide(this.closeDoorName);
        }
    }
    //开门/关门
    public void ToggleDoorState(bool targetState) {
        if (targetState) {
            if (showTweens.Length > 0) {
                for (int i = 0; i < this.showTweens.Length; i++) {
                    this.showTweens[i].Show();
                }
                // The flag changes only when something was shown. With no tweens and no name, the
                // door state stays as it was.
                inOpenFlag = targetState;
            }
            else if (!string.IsNullOrEmpty(this.openDoorName)) {
                UITween.ShowTween(this.openDoorName);
                inOpenFlag = targetState;
            }
        }
        else {
            if (hideTweens.Length > 0) {
                for (int i = 0; i < this.hideTweens.Length; i++) {
                    this.hideTweens[i].Hide();
                }
                // As with opening, the flag is cleared only when a close tween actually ran.
                inOpenFlag = targetState;
            }
            else if (!string.IsNullOrEmpty(this.closeDoorName)) {
                UITween.HideTween(this.closeDoorName);
                inOpenFlag = targetState;
            }
        }
    }
}
