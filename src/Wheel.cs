using UnityEngine;

public class Wheel : MonoBehaviour {

    public bool m_UseRelativeRotation = true;

    Quaternion m_RelativeRotation;

    // Use this for initialization
    void Start () {

        // Captured once and applied each frame as the world rotation, so turning the parent does
        // not turn the wheel.
        m_RelativeRotation = transform.localRotation;
    }
	
	// Update is called once per frame
	void Update () {

        if (m_UseRelativeRotation)
        {
            transform.rotation = m_RelativeRotation;
        }
    }
}
