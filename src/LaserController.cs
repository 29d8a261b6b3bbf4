/*
 * Fires a visual laser shot: the emitter turns toward the touched point, and a beam object flies
 * there in 0.2 s and is then destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class LaserController : MonoBehaviour
{
    public GameObject laserLight, pointLight;

    public void Shot(Vector3 shotPoint)
    {
        AudioController.PlaySound("laser");

        Vector3 direction = (shotPoint - transform.position).normalized;
        float dirAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // Subtracting 90 degrees points the local up axis at the target; for a point straight
        // above, atan2 gives 90, so the rotation is 0.
        transform.rotation = Quaternion.Euler(0, 0, dirAngle - 90f);

        pointLight.SetActive(true);

        GameObject line = Instantiate(laserLight, transform.position, Quaternion.identity);
        line.transform.parent = transform;
        line.transform.DOLocalRotate(Vector3.forward * -90f, 0f);
        line.transform.DOMove(shotPoint, 0.2f).OnComplete(delegate
        {
            pointLight.SetActive(false);
            Destroy(line);
        });
    }

    public void Update()
    {
    }
}
