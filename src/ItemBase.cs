using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// An item's object in the scene (ItemFactory adds the component of its kind to the item's model):
/// the bag item it is made of. It takes the gestures of the place (ItemBaseFG): the player drags
/// it where the finger goes.
/// </summary>
public class ItemBase : ItemBaseFG
{
    public BagItem mData;

    /// <summary>
    /// The pet the item is for: the player's pet of the moment when the item was taken up.
    /// </summary>
    public NNPetAI tarPet;

    /// <summary>
    /// The item has been moved by the drag going on.
    /// </summary>
    protected bool isDraged;

    /// <summary>
    /// Sets the item up once mData is given, before it is placed.
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// The finger takes the item up: it is for the player's pet of the moment.
    /// </summary>
    public override bool CallOnDragStart(DragGesture gesture)
    {
        isDraged = false;
        if (PetAICtrl.i != null)
        {
            tarPet = PetAICtrl.i.CurrPetAI;
        }
        return true;
    }

    /// <summary>
    /// The item follows the finger.
    /// </summary>
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        isDraged = true;
        UpdatePosition(gesture);
        return true;
    }

    public override bool CallOnDragEnd()
    {
        isDraged = false;
        return true;
    }

    /// <summary>
    /// Puts the item under the finger, at the depth it is at from the place's camera.
    /// </summary>
    public virtual void UpdatePosition(DragGesture gesture)
    {
        Camera cam = GlobalParameters.Instance.ActCamera.GetComponent<Camera>();
        Vector3 screenPos = cam.WorldToScreenPoint(transform.position);
        transform.position = cam.ScreenToWorldPoint(new Vector3(gesture.Position.x, gesture.Position.y, screenPos.z));
    }

    /// <summary>
    /// The object of the screens under the finger (the menu's button an item is dragged onto), or
    /// null.
    /// </summary>
    protected GameObject GetCurrentHitUIObj()
    {
        if (UICamera.Raycast(Input.mousePosition))
        {
            return UICamera.lastHit.collider.gameObject;
        }
        return null;
    }

    /// <summary>
    /// The item is taken off the scene: its object goes. manual: the player did it.
    /// </summary>
    public virtual void CallGC(bool manual = false)
    {
        Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider collisionInfo)
    {
    }

    public virtual void OnTriggerExit(Collider collisionInfo)
    {
    }

    public virtual void OnTriggerStay(Collider collisionInfo)
    {
    }
}
