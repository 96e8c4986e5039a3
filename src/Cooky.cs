/*
 * Gives a Rigidbody item that is thrown in an arc at a target point, by default the current pet's
 * mouth, and handed to GameTool.Destroy when it hits anything tagged "dog". PallToDog clears the
 * old velocity, sets a fixed horizontal speed along -z and solves the vertical speed needed to
 * land on the target. It then adds a random spin.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;

[RequireComponent(typeof(Rigidbody))]
public class Cooky : ItemBase
{
    void Start()
    {
    }

    void Update()
    {
        
    }

    public void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("dog"))
        {
            Com.Zalsafen.Game.Tool.GameTool.Destroy (this);
        }
    }
    public void PallToDog()
    {
        PallToDog(PetAICtrl.i.MyPetAI.petModeCtrl.mTfMouth.position);
    }
    public void PallToDog(Vector3 targetPos)
    {
        //计算出初始点到目标点的运动轨迹
        DebugTool.LogError("===============================================PallToDog:" + targetPos.ToString() + ", this.Postition:" + this.transform.position.ToString());
        // Clearing the velocity first keeps earlier motion from adding to the computed launch.
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        //假定初始点沿Z轴方向以speedZ的速度运动，那么这时候得到时间
        //作为抛物线支点的Y轴的力的方向和大小
        int speedZ = 100;
        // Flight time in seconds at the fixed z speed: a z gap of 200 gives 2 s. The launch always
        // heads toward -z, whatever side the target is on.
        float time = Mathf.Abs((targetPos.z - this.transform.position.z)) / speedZ;
        Vector3 gravity = Physics.gravity;
        // Example with gravity -9.81, time 2 and a target 10 below: (0.5 * 9.81 * 4 - 10) / 2 =
        // 4.81 upward.
        float yDis = targetPos.y - this.transform.position.y;
        // Vertical launch speed chosen so the arc covers the height gap yDis (negative for a
        // target below the start) in that time under gravity.
        float forceY = (0.5f * -gravity.y * time * time + yDis) / time;
        //最后作为三维的力的组合
        Vector3 force = new Vector3(0, forceY, -speedZ);
        DebugTool.LogError("===============================================PallToDog forceY:" + forceY + ", forceZ:" + speedZ + ", Physics.gravity.y:" + gravity.y + ", time:" + time);
        this.GetComponent<Rigidbody>().useGravity = true;
        Vector3 angulerVel = Vector3.one;
        // Each spin axis gets an integer from CommonUtils.GetRandomInt(-5, 5).
        angulerVel.x = CommonUtils.GetRandomInt(-5, 5);
        angulerVel.y = CommonUtils.GetRandomInt(-5, 5);
        angulerVel.z = CommonUtils.GetRandomInt(-5, 5);
        this.GetComponent<Rigidbody>().angularVelocity = angulerVel;
        // VelocityChange ignores mass, so the vector becomes the launch velocity at once.
        this.GetComponent<Rigidbody>().AddForce(force, ForceMode.VelocityChange);
    }
}
