/*
 * Turns this object every LateUpdate to face the static target shared by all instances. It eases
 * toward the target with Slerp or snaps with LookAt, and does nothing while no target is set.
 */
using UnityEngine; 

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")] 
public class SmoothLookAt : MonoBehaviour {

    [System.NonSerialized]
    public static Transform target;
    public float damping;
    public bool smooth;

    public SmoothLookAt()
    {
        this.damping = 6f;
        this.smooth = true;
    }

    
    public virtual void LateUpdate()
    {
        if (SmoothLookAt.target)
        {
            if (this.smooth)
            {
                Quaternion rotation = Quaternion.LookRotation(SmoothLookAt.target.position- base.transform.position);
                // The Slerp fraction is deltaTime*damping. At 60 fps with damping 6, each frame
                // closes a tenth of the remaining angle, so the turn eases out.
                base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * this.damping);
            }
            else
            {
                base.transform.LookAt(SmoothLookAt.target);
            }
        }
    }

    public virtual void Start()
    {
        if (base.rigidbody)
        {
            base.rigidbody.freezeRotation = true;
        }
    }

}
