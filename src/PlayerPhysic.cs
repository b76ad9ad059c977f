/*
 * Gives a player ground detection and hit handling. Each frame a downward ray of 0.75 units sets
 * the PlayerController's canJump. A trigger tagged "End" reports a win. A trigger tagged "Enemy"
 * costs that player's colour one life, refreshes both life labels, plays a random hit clip,
 * destroys the enemy and spawns a short-lived explosion. When either count reaches zero, the game
 * ends and every player is deactivated.
 */
using UnityEngine;

public class PlayerPhysic : MonoBehaviour
{
    [Header("Dependencies")]
    private PlayerController controller;

    public AudioClip[] hitClips;

    public GameObject explosionParticles;

    void Start()
    {
        controller = GetComponent<PlayerController>();
    }

    void Update()
    {
        // The lookup is retried each frame until it succeeds; the ground check is skipped until
        // then.
        if (!controller)
        {
            controller = GetComponent<PlayerController>();
            return;
        }
        RaycastHit hit;
        Ray ray = new Ray(transform.position, Vector3.down);

        if (Physics.Raycast(ray, out hit, 0.75f))
        {
            // canJump is overwritten every frame, so after a jump clears it, it becomes true again
            // while ground is still within ray range.
            controller.canJump = true;
        }
        else
        {
            controller.canJump = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "End")
        {
            GameController.instance.MakeWin();
        }
        // After reporting a win, an "End" trigger also returns here, because its tag is not
        // "Enemy".
        if (other.tag != "Enemy") return;

        if (controller.player == PlayerController.Player.playerOne)
        {
            // playerOne spends blue lives and playerTwo spends red lives.
            GameController.instance.blueLifesCount--;
        }
        else if (controller.player == PlayerController.Player.playerTwo)
        {
            GameController.instance.redLifesCount--;
        }
        // The "00" format pads to two digits, so 3 shows as "03".
        GameController.instance.blueLifes.text = GameController.instance.blueLifesCount.ToString("00");
        GameController.instance.redLifes.text = GameController.instance.redLifesCount.ToString("00");

        // Random.Range with int arguments excludes the maximum, so any index of hitClips can be
        // picked.
        controller.effectsSource.GetComponent<AudioSource>().PlayOneShot(hitClips[Random.Range(0, hitClips.Length)]);

        Destroy(other.gameObject);

        GameObject explObj = Instantiate(explosionParticles, transform.position, Quaternion.identity);

        Destroy(explObj, 2);

        // Either count at zero ends the game, and every object with a PlayerController is
        // deactivated.
        if (GameController.instance.blueLifesCount <= 0 || GameController.instance.redLifesCount <= 0)
        {
            GameController.instance.MakeLoseByOutOfLifes();
            PlayerController[] players = GameObject.FindObjectsOfType<PlayerController>();

            foreach (PlayerController item in players)
                item.gameObject.SetActive(false);
        }
    }


}
