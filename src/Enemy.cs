/*
 * Moves the enemy each frame toward the player with the highest score, and breaks ties by
 * distance.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private float speed = 3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 target = ChooseTarget();
        // The direction is normalized, so the enemy covers speed × deltaTime units a frame however
        // far the target is, e.g. 3 × 0.02 = 0.06.
        transform.Translate((target - transform.position).normalized * Time.deltaTime * speed);
    }

    private Vector3 ChooseTarget()
    {
        int maxscore = 0;
        int maxindex = 0;
        bool egalites = false;
        for (int i = 0; i < GameManager.Instance.scores.Count; i++)
        {
            int score = GameManager.Instance.scores[i];   

            // A strictly higher score takes over and clears the tie flag, while a repeat of a
            // nonzero maximum sets it. If every score is 0, index 0 stays chosen.
            if (maxscore < score)
            {
                maxscore = score;
                maxindex = i;
                egalites = false;
            }
            else if (maxscore == score && maxscore != 0)
            {
                egalites = true;
            }
        }

        if (egalites)
        {
            // On a tie the nearest of all players within 1000 units wins, not only among the tied
            // ones; scores [2, 2] pick whichever player is closer.
            float mindist = 1000;
            for (int i = 0; i < GameManager.Instance.players.Count; i++)
            {
                GameObject player = GameManager.Instance.players[i];
                float dist = Vector3.Distance(transform.position, player.transform.position);
                if (dist < mindist)
                {
                    mindist = dist;
                    maxindex = i;
                }
            }
            return GameManager.Instance.players[maxindex].transform.position;
        }
        else
        {
            return GameManager.Instance.players[maxindex].transform.position;
        }
    }

}
