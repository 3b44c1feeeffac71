using System.Collections;
using UnityEngine;

// On the main camera: glides a camera back to the main view
public class CameraLerp : MonoBehaviour
{
    public Transform mainView;
    public float speed = 20f;

    public void changeToMain(Camera cam)
    {
        StartCoroutine(lerpToMain(cam.transform));
    }

    IEnumerator lerpToMain(Transform cam)
    {
        yield return StartCoroutine(UtilityScripts.LerpTransform(cam, mainView, speed));
        cam.rotation = mainView.rotation;
    }
}
