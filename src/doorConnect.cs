using UnityEngine;

public class doorConnect : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    /// <summary>
    /// On disable, logs as errors the tag of every collider within 0.5 units of the world origin.
    /// </summary>
    void OnDisable() {
        Collider[] hitColliders = Physics.OverlapSphere(Vector3.zero, 0.5f);
            foreach(var hitCollider in hitColliders){
                Debug.LogError("obj con tag "+hitCollider.tag);
            }
    }
}
