/*
 * Holds one scene paint entry's values as public fields, with no methods.
 */
using UnityEngine;

public class TravelScenePaintItemData
{
    public string nodeType;
    public string textureName;
    public string folderName;
    public int depth;
    public int mapId;
    public Vector3 vPos;
    public Vector3 vScale;
}
