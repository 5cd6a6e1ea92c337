/*
 * Shows the movie's name on a full-screen label for a fixed five seconds. The factory sets the
 * label and starts the coroutine. The coroutine blocks touches through SQYUIController.CanTouch,
 * restores them after the wait, and then raises myMovieFinish with this GameObject.
 */
using UnityEngine;
using System.Collections;

// A full-screen CG movie of the guide; reports its object when the movie has played.
public class TALVENOPlayCG : MonoBehaviour
{
    public delegate void MovieFinish(object obj);
    public event MovieFinish myMovieFinish;

    private const float MOVIE_SECONDS = 5f;

    [SerializeField]
    private MDSQYText lab_Movie;

    public static TALVENOPlayCG CreatePlayCG(string movie)
    {
        GameObject go = Instantiate(PrefabLoader.getPrefab("Pack/TALVENOPlayCG", LoadType.GAMEOBJECT)) as GameObject;
        TALVENOPlayCG cg = go.GetComponent<TALVENOPlayCG>();
        cg.lab_Movie.text = movie;
        cg.StartCoroutine(cg.playIE());
        return cg;
    }

    private IEnumerator playIE()
    {
        SQYUIController.CanTouch = false;
        // If the object is destroyed during this wait, the coroutine stops, so CanTouch stays
        // false.
        yield return new WaitForSeconds(MOVIE_SECONDS);
        SQYUIController.CanTouch = true;
        if (myMovieFinish != null)
        {
            myMovieFinish(gameObject);
        }
    }
}
