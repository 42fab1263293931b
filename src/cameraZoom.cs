/*
 * Centers and sizes the orthographic camera so the whole maze fits the screen minus a HUD strip on
 * each side, with a 2-unit margin. Start reads mazemanager.mode, which GameManager.Start sets, to
 * choose between the mode 0 grid and the mode 1 layout.
 */
using UnityEngine;

public class cameraZoom : MonoBehaviour
{
    private bool isRectangle = true;
    public int sizeOfLateralHUD = 200;
    public MazeManager mazemanager;
    public Camera cam;
    private float height;
    private float width;

    // Start is called before the first frame update
    void Start()
    {
        isRectangle = mazemanager.mode == 0;
        if (isRectangle)
        {
            height = mazemanager.height;
            width = mazemanager.width;
            // The midpoint of cells 0 to width − 1, e.g. 9.5 for width 20.
            float camPositionX = width / 2 - 0.5f;
            float camPositionY = height / 2 - 0.5f;
            cam.transform.position = new Vector3(camPositionX, camPositionY, -10);
            // If the usable area is wider than the maze plus margins, height sets the size,
            // otherwise width does. At 1920×1080 with a 200 HUD, 1520/1080 ≈ 1.41 > 24/24, so the
            // size is 20/2 + 2 = 12.
            if (((float)Screen.width - 2 * sizeOfLateralHUD) / Screen.height > (width + 4) / (height + 4))
            {
                cam.orthographicSize = height / 2 + 2;
            }
            else
            {
                cam.orthographicSize = (width / 2 + 2) / (((float)Screen.width - 2 * sizeOfLateralHUD) / Screen.height);
            }
        }
        else
        {
            float size = mazemanager.size;
            height = mazemanager.height;
            width = mazemanager.width;
            float camPositionX = size / 2 - 0.5f;
            // Rows are √0.75 ≈ 0.866 apart; size 10 gives X = 4.5 and Y ≈ 7.73.
            float camPositionY = (size - 0.5f) * Mathf.Sqrt(0.75f) - 0.5f;
            cam.transform.position = new Vector3(camPositionX, camPositionY, -10);
            // The layout spans 2·size − 1 units across and that times 0.866 down. Size 10 on the
            // same screen gives 23 / 20.45 ≈ 1.12 < 1.41, so orthographicSize ≈ 10.23.
            if (((float)Screen.width - 2 * sizeOfLateralHUD) / Screen.height > (2 * size - 1 + 4) / ((2 * size - 1) * Mathf.Sqrt(0.75f) + 4))
            {
                cam.orthographicSize = ((2 * size - 1) * Mathf.Sqrt(0.75f) + 4) / 2;
            }
            else
            {
                cam.orthographicSize = (2 * size - 1 + 4) / 2 / (((float)Screen.width - 2 * sizeOfLateralHUD) / Screen.height);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
