using UnityEngine;

/// <summary>
/// Carries color and wallId as data only; it has no per-frame logic.
/// </summary>
public class Wall : MonoBehaviour
{

    [SerializeField]
    public int color;

    public int wallId;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {

    }
}
