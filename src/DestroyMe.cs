using UnityEngine;

public class DestroyMe : MonoBehaviour
{
    public float aliveTime; //How long object lasts
    // Start is called before the first frame update
    void Awake()
    {
        // Scheduled in Awake, so aliveTime must be set on the prefab before it spawns; a later
        // change has no effect.
        Destroy(gameObject, aliveTime); //Destroys it after that set time
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
