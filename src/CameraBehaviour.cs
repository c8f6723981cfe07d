using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    private Vector3 CameraPosition;
    private Vector3 SnapPosition;

    // Use this for initialization
    void Start()
    {
        // Both targets start at the camera's own place, so its x and z stay as the scene set them;
        // the lerp toward CameraPosition therefore leaves the camera where it is.
        CameraPosition = SnapPosition = transform.position;
        transform.position = Vector3.Lerp(transform.position, CameraPosition, Time.deltaTime);
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 5.4f, Time.deltaTime * 20);
    }

    // Update is called once per frame
    void Update()
    {
        //Player Stuff

        if (Player1.position.y > Player2.position.y)
        {
            // The higher player gets 2 units above and the lower one 1.5 below, so the midpoint
            // sits 0.25 above the true midpoint.
            Player1_Tweaked.y = Player1.position.y + 2.0f;
            Player2_Tweaked.y = Player2.position.y - 1.5f;
        }
        else
        {
            Player2_Tweaked.y = Player2.position.y + 2.0f;
            Player1_Tweaked.y = Player1.position.y - 1.5f;
        }
        // Past 10.8, CameraPosition.y keeps its last value instead of following the players.
        if (Player1_Tweaked.y + Player2_Tweaked.y < 10.8f)
        {
            CameraPosition.y = (Player1_Tweaked.y + Player2_Tweaked.y) / 2;
        }

        if (Player1.position.x > Player2.position.x)
        {
            // The x padding only feeds the zoom; CameraPosition.x keeps the camera's starting x, so
            // the camera only tracks vertically.
            Player1_Tweaked.x = Player1.position.x + 3.0f;
            Player2_Tweaked.x = Player2.position.x - 3.0f;
        }
        else
        {
            Player2_Tweaked.x = Player2.position.x + 3.0f;
            Player1_Tweaked.x = Player1.position.x - 3.0f;
        }

        if (CameraPosition.y > -5.4f && transform.position.y + Camera.main.orthographicSize < 10.8f) //if camera y > -5.4 and the view is below 10.8
        {
            transform.position = Vector3.Lerp(transform.position, CameraPosition, Time.deltaTime); //Execute
        }
        else if (CameraPosition.y + Camera.main.orthographicSize >= 10.8f) //if camera is over ground
        {
            // SnapPosition keeps the camera's starting x and z, so this snaps the camera to y 0
            // and pins the size at the 10.8 maximum.
            SnapPosition.y = 0.0f;
            transform.position = SnapPosition;
            Camera.main.orthographicSize = 10.8f;
        }
        else
        {
            // Clamps the target to the -5.4 floor and still moves toward it this frame.
            CameraPosition.y = -5.4f;
            transform.position = Vector3.Lerp(transform.position, CameraPosition, Time.deltaTime);
        }

        //Zoom if statements

        //here we are checking if the camera distence is less then half the players absolute distence, if yes then we zoom out to do so
        //remember this distence is calculed via center so 5.4 is the default distence side wise, and you need to double it for real distence
        if (Mathf.Abs(Player1_Tweaked.x) >= Camera.main.orthographicSize * 2)
        {
            // Uses the padded x measured from world 0, not the gap between players; e.g. x 20 aims
            // at size 14.6. Horizontal zoom wins over vertical.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, (Mathf.Abs(Player1_Tweaked.x))-(5.4f), Time.deltaTime * 1);
        }
        else if (Mathf.Abs(Player2_Tweaked.x) >= Camera.main.orthographicSize * 2)
        {
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, (Mathf.Abs(Player2_Tweaked.x))-(5.4f), Time.deltaTime * 1);
        }
        else if(Mathf.Abs(Player1_Tweaked.y - Player2_Tweaked.y) > Camera.main.orthographicSize * 2) //we dont want a lerp here a it imediatly zooms in we want a smooth out
        {
            // A gap beyond 2.1 times the size grows by 0.1 per frame and one between 2 and 2.1 by
            // 0.015; both stop at the 10.8 cap.
            if (Mathf.Abs(Player1_Tweaked.y - Player2_Tweaked.y) > Camera.main.orthographicSize * 2.1f) //if calc distence is > current spatial distence
            {

                Camera.main.orthographicSize = Mathf.Min(Camera.main.orthographicSize + 0.1f, 10.8f); //lets zoom it out increamentaly

            }
            else if (Camera.main.orthographicSize >= 10.8f) //if it becomes too big we want to stop it exactly in size at 10.8
                { Camera.main.orthographicSize = 10.8f; }
            else { Camera.main.orthographicSize = Camera.main.orthographicSize + 0.015f; } // else move at set pace
        }
        //else if we can zoom in at smooth pace
        else if (Mathf.Abs(Player1_Tweaked.y - Player2_Tweaked.y) < Camera.main.orthographicSize * 2)
        {
            // Shrinks 0.015 per frame down to the 5.4 floor; a gap of exactly twice the size
            // leaves the zoom unchanged.
            if (Camera.main.orthographicSize <= 5.4f) //if this condition is true stop the movement exactly at 5.4 size
            { Camera.main.orthographicSize = 5.4f; }
            else { Camera.main.orthographicSize = Camera.main.orthographicSize - 0.015f; } //move at pace
        }
    }

    public Transform Player1;
    public Transform Player2;

    public Vector3 Player1_Tweaked;
    public Vector3 Player2_Tweaked;

}
