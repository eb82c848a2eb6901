using UnityEngine;

/// <summary>
/// Something the hero picks up: points go to the score and energy to the time left (a negative
/// value of either is a cost). Maze2Hero handles its own meetings and passes the positive ones
/// to the sage (Sage.OnPositiveBonusMeet), so a Maze2 hero is ignored here.
/// </summary>
public class Bonus : MonoBehaviour
{
    public float points;
    public float energy;
    // Above zero, the round is not over while this bonus is left (see BonusesCount).
    public int toCollect;
    public float shouldHaveZ;
    public AudioClip collectedSound;
    public GameObject createOnCollectPb;

    /// <summary>
    /// Active bonuses still to collect; collected, pooled or disabled ones are inactive.
    /// </summary>
    public static int BonusesCount()
    {
        int count = 0;
        foreach (Bonus b in FindObjectsOfType(typeof(Bonus)) as Bonus[])
        {
            if (b.toCollect > 0)
                count++;
        }
        return count;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Meet(other.gameObject);
    }

    public void OnCollisionEnter(Collision collision)
    {
        Meet(collision.collider.gameObject);
    }

    /// <summary>
    /// The hero is the touch-driven object (it carries a Touchable).
    /// </summary>
    void Meet(GameObject other)
    {
        if (App.app.state != App.State.GameInProgress || other.GetComponent<Touchable>() == null || other.GetComponent<Maze2Hero>() != null)
            return;
        if (createOnCollectPb)
        {
            GameObject pb = Go.InstantiateFromPrefab(createOnCollectPb, transform.parent.name);
            pb.transform.position = transform.position;
        }
        Collect();
    }

    /// <summary>
    /// Scores the bonus, takes it off the scene (back to its emitter, or destroyed) and tells the
    /// sage.
    /// </summary>
    public void Collect()
    {
        // A zero add would restart the drain of what is still pending over a whole addingTime.
        if (points != 0)
            App.app.points.SetValueToAdd(points);
        if (energy != 0)
            App.app.timer.SetValueToAdd(energy);
        App.app.audio.PlayOneShot(collectedSound);
        EmittedGo ego = GetComponent<EmittedGo>();
        if (ego != null)
        {
            ego.BackToEmitter();
        }
        else
        {
            // Inactive at once, so BonusesCount no longer sees it in this frame.
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
        App.app.sage.AfterBonusCollected(this);
    }
}
