/*
 * At start, spawns a copy of IconToSpawn at this object's position but at world height 50. The
 * copy is made a child of this object, given the prefab's local scale, and then set to the local
 * rotation RotateX, RotateY, RotateZ.
 */
using UnityEngine;

public class MinimapIconSpawner : MonoBehaviour
{
    public GameObject IconToSpawn;
    public float RotateX;
    public float RotateY;
    public float RotateZ;
    private float IconYLocation = 50.0f;
    // Start is called before the first frame update
    void Start()
    {
        GameObject Icon = Instantiate(IconToSpawn, transform.position, transform.rotation);
        var IconPosition = Icon.gameObject.transform.position;
        IconPosition.y = IconYLocation;
        Icon.gameObject.transform.position = IconPosition;
        Icon.gameObject.transform.Rotate(new Vector3(90, Icon.gameObject.transform.eulerAngles.y, Icon.gameObject.transform.eulerAngles.z));
        Icon.gameObject.transform.parent = transform;
        // Set after parenting, so the icon's scale is the prefab's scale relative to this object,
        // not in world space.
        Icon.gameObject.transform.localScale = IconToSpawn.gameObject.transform.localScale;
        SetEulerAngles(Icon, RotateX, RotateY, RotateZ);
    }

    void SetEulerAngles(GameObject newIcon, float x, float y, float z)
    {
        newIcon.transform.localEulerAngles = new Vector3(x, y, z);
    }
}
