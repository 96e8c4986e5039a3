/*
 * Collectible with the same lifecycle as PickedExp: a random launch impulse, one bounce on the
 * floor, then rest until finger-down, hover or airborne dog contact picks it up. The flight target
 * comes from SetTargetScreenPosition; if that is never called, the target stays at screen origin.
 * On arrival it shows the effect at that screen point converted to centre-origin coordinates and
 * destroys itself, crediting nothing. Update clamps local z by location as PickedExp does.
 */
using UnityEngine;
using Com.Zalsafen.Common.Components;
using Com.Zalsafen.Common.Tool;

public class PickedItem : ItemBase
{
    private bool isOnGround;
    private bool isUpSpring;
    private bool isMove;
    private Vector3 targetPos = Vector3.zero;
    private Vector3 speed = Vector3.zero;
    /// <summary>
    /// Pixel target in screen space; it stays zero, the bottom-left corner, until
    /// SetTargetScreenPosition is called.
    /// </summary>
    private Vector2 targetScreenPos = Vector2.zero;

    private void Start()
    {
        this.GetComponent<Rigidbody>().freezeRotation = true;
        this.GetComponent<Rigidbody>().useGravity = true;
        this.GetComponent<Rigidbody>().isKinematic = false;
        // Random.Range(1, 3) returns 1 or 2, a coin flip for the sign of the 30 to 50 sideways
        // push; z is 40 plus 5 to 20.
        this.GetComponent<Rigidbody>().AddForce((Random.Range(1, 3) == 1 ? Random.Range(30, 50) : -Random.Range(30, 50)), (-10 + Random.Range(-40, -60)), (40 + Random.Range(5, 20)), ForceMode.Impulse);
    }

    public void SetTargetScreenPosition(Vector2 pos)
    {
        this.targetScreenPos = pos;
    }

    private void OnCollisionEnter(Collision other)
    {
        if (House.i != null)
        {
            Transform floor = House.i.CurrentFloor;
            // Floor is CurrentFloor, or a yard floor when in the yard; unlike PickedExp, rugs are
            // not counted.
            if ((floor != null && other.gameObject == floor.gameObject) || (GlobalParameters.CurLocation == Location.Yard && (other.gameObject == House.i.yardFloor1.gameObject || other.gameObject == House.i.yardFloor2.gameObject)))
            {
                // First floor hit cancels velocity and bounces the item up with an impulse of 15.
                if (!isUpSpring)
                {
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.GetComponent<Rigidbody>().AddForce(0, 15, 0, ForceMode.Impulse);
                    isUpSpring = true;
                }
                else
                {
                    // Every later floor hit snaps to world y 0 and freezes; there is no isOnGround
                    // guard, so a repeat just reapplies the same state.
                    this.GetComponent<Rigidbody>().useGravity = false;
                    this.GetComponent<Rigidbody>().isKinematic = true;
                    this.isOnGround = true;
                    Vector3 tmpPos = transform.position;
                    tmpPos.y = 0;
                    this.transform.position = tmpPos;
                    this.GetComponent<BoxCollider>().isTrigger = true;
                }
            }
        }
        // Dog contact picks up only while the item is still airborne.
        if (other.gameObject.CompareTag("dog"))
        {
            if (this.isOnGround)
            {
                return;
            }
            this.PickedUp();
        }
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        PickedUp();
        return true;
    }

    /// <summary>
    /// Tap is claimed but does not pick up; only finger-down, hover and dog contact do.
    /// </summary>
    public override bool CallOnTap()
    {
        return true;
    }

    /// <summary>
    ///添加划过捡取
    /// </summary>
    /// <returns></returns>
    public override bool CallOnFingerHover() {
        PickedUp();
        return true;
    }

    private void PickedUp()
    {
        // Guard so a second trigger during flight does not restart it.
        if (this.isMove)
            return;

        this.isMove = true;
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
        this.GetComponent<BoxCollider>().enabled = false;
        // Target keeps the item's current camera depth, so only screen x and y change.
        Vector3 itemScreenPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
        Vector3 objScreen = new Vector3(targetScreenPos.x, targetScreenPos.y, itemScreenPos.z);
        this.targetPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(objScreen);

        this.speed = this.targetPos - this.transform.position;

        AudioFactory.i.PlaySound("Audio/Sound/coin_1", false);
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        return false;
    }

    private void Update()
    {
        if (this.isMove)
        {
            this.transform.Translate(transform.TransformDirection(this.speed * Time.deltaTime * 3));
            if (Vector3.Distance(this.targetPos, this.transform.position) <= 25)
            {
                // Converts the bottom-left-origin target to centre origin; for example, target
                // (100, 700) on a 1280x720 screen gives (-540, 340).
                ExpEffectUI.i.ShowExpEffect(new Vector3(targetScreenPos.x - Screen.width / 2, targetScreenPos.y - Screen.height / 2, 0));
                this.isMove = false;
                Destroy(gameObject);
            }
        }
        // Same per-location z clamp as PickedExp: ActScope[3], minus 30 in the lobby, bathroom and
        // bedroom.
        if (House.i != null)
        {
            float maxZ = House.i.ActScope[3];
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                maxZ = House.i.ActScope[3] - 30;
            }
            else if (GlobalParameters.CurLocation == Location.Yard)
            {
                maxZ = House.i.ActScope[3];
            }
            else
                if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom)
            {
                maxZ = House.i.ActScope[3] - 30;
            }
            if (this.transform.localPosition.z >= maxZ)
            {
                Vector3 tmpPos = this.transform.localPosition;
                tmpPos.z = maxZ;
                this.transform.localPosition = tmpPos;
            }
        }
    }

    #region 触发不好使,当物品小时，需要再寻找其他解决方案
    /// <summary>
    /// Empty overrides: trigger contacts do nothing for this item.
    /// </summary>
    public override void OnTriggerEnter(Collider collisionInfo)
    {
    }

    public override void OnTriggerExit(Collider collisionInfo)
    {

    }

    public override void OnTriggerStay(Collider collisionInfo)
    {

    }
    #endregion
}
