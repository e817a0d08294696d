/*
 * Each frame a 100-unit ray is cast forward from the shooter, and the point and object it hits are
 * stored. While shooting, a coroutine calls Shoot every delay seconds. When
 * computer.drillingLayerTwo is false, Shoot places a decal at the hit point unless the ray is
 * already on a spawned decal. When it is true, Shoot swaps a spawned decal for the black one.
 * goingOverDrilledPart reports each frame whether the ray rests on a spawned decal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class decalShooter : MonoBehaviour
{
    public computerHost computer;

    public GameObject shooter;
    public GameObject decal;
    public GameObject decal_black;

    public GameObject decalObjects_parent;
    public bool shooting;
    public bool goingOverDrilledPart;
    public float delay;

    /// <summary>
    /// When the ray misses, these keep the values from the last hit, so Shoot may act on a stale
    /// point and object.
    /// </summary>
    Vector3 hitPos;
    GameObject hitObject;
    Coroutine shootRoutine;

    void Update()
    {
        float range = 100f;

        RaycastHit hit;
        if (Physics.Raycast(shooter.transform.position, shooter.transform.forward, out hit, range))
        {
            hitPos = hit.point;
            hitObject = hit.collider.gameObject;
        }

        CheckIfDrilling();

        Debugging();
    }

    public void StartShooting()
    {
        shooting = true;
        shootRoutine = StartCoroutine(shootCaller());
    }

    public void StopShooting()
    {
        shooting = false;
        if (shootRoutine != null)
        {
            StopCoroutine(shootRoutine);
            shootRoutine = null;
        }
    }


    void CheckIfDrilling()
    {
        // hitObject is null until the ray first hits, and again after its mark is replaced.
        if(hitObject != null && hitObject.name == "decal_spawned")
        {
            goingOverDrilledPart = true;
        }
        else
        {
            goingOverDrilledPart = false;
        }
    }

    void Shoot()
    {
        if (!computer.drillingLayerTwo)
        {
            if(hitObject != null && hitObject.name != "decal_spawned")
            {

                // The rename to "decal_spawned" is what both CheckIfDrilling and the second-layer
                // branch match on.
                GameObject newdecal = Instantiate(decal);
                newdecal.name = "decal_spawned";

                newdecal.transform.parent = decalObjects_parent.transform;
                newdecal.transform.position = hitPos;
                // The offset is 0.0025 units along world z, not along the surface normal of the
                // hit.
                newdecal.transform.position = new Vector3(newdecal.transform.position.x, newdecal.transform.position.y, newdecal.transform.position.z + 0.0025f);
            }
            
        }
        else if (computer.drillingLayerTwo)
        {
            if (hitObject != null && hitObject.name == "decal_spawned")
            {
                print("replacing");

                GameObject destroyObject = hitObject;
                
                // The black decal keeps its instantiated clone name, so later second-layer shots
                // do not match it again.
                GameObject newdecal = Instantiate(decal_black);
                newdecal.transform.parent = decalObjects_parent.transform;
                newdecal.transform.position = hitPos;
                newdecal.transform.position = new Vector3(newdecal.transform.position.x, newdecal.transform.position.y, newdecal.transform.position.z + 0.0025f);

                Destroy(destroyObject);
                // Clearing the field stops further shots from reusing the destroyed object until
                // the next raycast hit.
                hitObject = null;
            }
        }
    }
    IEnumerator shootCaller()
    {
        while (shooting)
        {
            // The wait comes before each shot, so the first decal appears delay seconds after
            // StartShooting.
            yield return new WaitForSeconds(delay);
            Shoot();
            yield return null;
        }
        yield return null;
    }

    void Debugging()
    {
    }
}
