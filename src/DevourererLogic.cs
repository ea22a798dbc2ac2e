/*
 * Moves this chaser down the screen each frame at a slowly rising speed, keeps it on the camera's
 * x and never more than 3 units below the camera, and briefly tints its sprites red after Hit.
 * Messenger events freeze it when the player is destroyed, unfreeze it and lift it on Revive, and
 * toggle the fires object with the top panel.
 */
using UnityEngine;

public class DevourererLogic : MonoBehaviour
{

    public float Speed = 1f;
    public SpriteRenderer Fore;
    public SpriteRenderer Back;

    public float BurnAmount;

    /// <summary>
    /// Overwritten to 3.6 in Start, so this initial value is only used before Start runs.
    /// </summary>
    float MaxSpeed = 2.5f;	
    float SpeedUpRate = 0.03f;
    bool isPlayerDestroy = false;

    public GameObject fires;

    void Awake(){
        Messenger.AddListener("PlayerDestroy", PlayerDestroy);
        Messenger.AddListener("Revive", Revive);
        Messenger<bool>.AddListener("ShowTopPanel", ShowTopPanel);
    }
    // Use this for initialization
    void Start()
    {
        MaxSpeed = 3.6f;
        isPlayerDestroy = false;
    }

    void OnDestroy(){
        Messenger.RemoveListener("PlayerDestroy", PlayerDestroy);
        Messenger.RemoveListener("Revive", Revive);
        Messenger<bool>.RemoveListener("ShowTopPanel", ShowTopPanel);
    }

    void PlayerDestroy(){
        isPlayerDestroy = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (MainGameLogic.inst.PauseMainGame || isPlayerDestroy || TutorialManager.inst.IsInTurorial) return;

        // Starting from the default Speed of 1 at 0.03 per second, the speed reaches the 3.6 cap
        // after about 87 seconds of unpaused play.
        Speed += SpeedUpRate * Time.deltaTime;
        Speed = Mathf.Clamp(Speed, 0, MaxSpeed);

        this.transform.position += Vector3.down * (this.Speed * Time.deltaTime);

        // This keeps the chaser close behind the camera: with the camera at y = -10 and the chaser
        // at -14, it is pulled up to -13.
        var y = Mathf.Max(Camera.main.transform.position.y - 3, this.transform.position.y);
        this.transform.position = new Vector3(Camera.main.transform.position.x, y);
        if (this.BurnAmount > 0)
        {
            // Fades the red tint from full to none in half a second after a Hit.
            this.BurnAmount = Mathf.Clamp01(this.BurnAmount - Time.deltaTime * 2);
        }
        this.Back.color
             = this.Fore.color 
             = Color.Lerp(Color.white, Color.red, this.BurnAmount);
    }

    public void Hit()
    {
        BurnAmount = 1;
        this.transform.position += Vector3.up * 0.02f;
    }

    void Revive(){
        isPlayerDestroy = false;
        // Translate uses the object's own axes by default, so this moves it 50 units along its
        // local up.
        this.transform.Translate (0, 50f, 0);
    }

    void ShowTopPanel(bool isShow){
        fires.SetActive(isShow);
    }
}
