using UnityEngine;

public class Objective : MonoBehaviour
{
    public int type;
    /// <summary>
    /// 0-based owner; PlayerManager accepts the pickup only when idPlayer + 1 equals its id.
    /// </summary>
    public int idPlayer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
