using UnityEngine;

public class Bonus : MonoBehaviour
{
    /// <summary>
    /// Set by ItemsManager.GetBonus to the random index that also picks its sprite.
    /// </summary>
    public int type;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
