/*
 * Scores a placed couplet piece by calling Add(true) or Add(false) on the Mgr singleton once per
 * Finish call. With isRotate set, Update swings the piece between min and max, and Finish freezes
 * it and judges its position and angle. Otherwise Finish moves the piece onto the hit target and
 * judges whether its CoupletType matches the target's CoupletShow.
 */
using Level7;
using UnityEngine;

public class Couplet : BaseEquipt
{
    public CoupletType coupletType = CoupletType.Middle;
    public float speed = 10;
    public float min = -5;
    public float max = 5;
    public bool isRotate;

    /// <summary>
    /// In rotate mode the collider, the flag and the component are switched off first, so Update
    /// stops swinging the piece. It then counts as correct only if it lies within 0.15 units of the
    /// hit collider and the CheckAngle value is under 2 in magnitude.
    /// </summary>
    public override void Finish(RaycastHit2D hit)
    {
        base.Finish(hit);

        if(isRotate)
        {
            mCollider.enabled = false;
            isRotate = false;
            enabled = false;

            if (Vector3.Distance(transform.position, hit.collider.transform.position) < 0.15f)
            {
                if(Mathf.Abs(Helper.TransformHelper.CheckAngle(this.transform, transform.localEulerAngles.z)) < 2)
                {
                    SingletonMono<Mgr>.Instance.Add(true);
                }
                else
                {
                    SingletonMono<Mgr>.Instance.Add(false);
                }
            }
            else
            {
                SingletonMono<Mgr>.Instance.Add(false);
            }

            gameObject.SetActive(true);
            return;
        }

        GotoTargetPos(hit.collider.transform, () =>
        {
            transform.position = hit.collider.transform.position;
            mCollider.enabled = false;
            gameObject.SetActive(true);
        });

        if(hit.collider.GetComponent<CoupletShow>().coupletType == coupletType)
        {
            SingletonMono<Mgr>.Instance.Add(true);
        }
        else
        {
            SingletonMono<Mgr>.Instance.Add(false);
        }          
    }

    protected override void Update()
    {
        base.Update();
        if (!isRotate)
            return;

        // Each bound reverses the direction and snaps z to that bound. The lower bound is written
        // as min + 360 (355 for min -5) because localEulerAngles keeps z in the 0 to 360 range.
        if (Helper.TransformHelper.CheckAngle(this.transform, transform.localEulerAngles.z) >= max)
        {
            speed = -speed;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, max);
        }
        else if (Helper.TransformHelper.CheckAngle(this.transform, transform.localEulerAngles.z) <= min)
        {
            speed = -speed;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, min + 360);
        }
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }
}
