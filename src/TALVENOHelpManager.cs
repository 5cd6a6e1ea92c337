/*
 * Keeps the tutorial step in PlayerPrefs and points an arrow at the next thing to tap. The lazily
 * created singleton survives scene loads. helpIndex reads and writes the saved step, and the two
 * needShowHelp checks split the steps into ranges. showTargetWithKey waits, can show the
 * input-blocking tool, then parents the shared arrow to the object named after the target.
 */
using UnityEngine;
using System.Collections;

// The new player's guide: its step (kept across runs) and the arrow pointing at the next tap.
public class TALVENOHelpManager : MonoBehaviour
{
    private const string KEY_HELP_INDEX = "HelpIndex";
    private static TALVENOHelpManager instance;
    private GameObject arrow;

    public static TALVENOHelpManager self
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("TALVENOHelpManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TALVENOHelpManager>();
            }
            return instance;
        }
    }

    public TALVENO_HELP_STATE helpIndex
    {
        // When no value is saved, the step defaults to HS_RegistorEnd.
        get { return (TALVENO_HELP_STATE)PlayerPrefs.GetInt(KEY_HELP_INDEX, (int)TALVENO_HELP_STATE.HS_RegistorEnd); }
        set
        {
            PlayerPrefs.SetInt(KEY_HELP_INDEX, (int)value);
            // Saved at once, so the step is written straight away.
            PlayerPrefs.Save();
        }
    }

    // the first part: trial battles, talent and egg
    public bool needShowHelp()
    {
        return helpIndex < TALVENO_HELP_STATE.H2S_PlayCG;
    }

    // the second part: CG and the first common dungeons
    public bool needShowHelp2()
    {
        TALVENO_HELP_STATE s = helpIndex;
        // This range includes H2S_PlayCG and excludes H2S_STATE_END; together with needShowHelp,
        // only steps at or past H2S_STATE_END need no guide.
        return s >= TALVENO_HELP_STATE.H2S_PlayCG && s < TALVENO_HELP_STATE.H2S_STATE_END;
    }

    public void showTargetWithKey(GUIDE_TARGET target, bool ban, float delay)
    {
        StartCoroutine(showTargetIE(target, ban, delay));
    }

    private IEnumerator showTargetIE(GUIDE_TARGET target, bool ban, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (ban)
        {
            BanHelpTool.Instance.gameObject.SetActive(true);
        }
        // One arrow is created on first use, then reused and moved from target to target.
        if (arrow == null)
        {
            arrow = Instantiate(PrefabLoader.getPrefab("Pack/HelpArrow", LoadType.GAMEOBJECT)) as GameObject;
            arrow.name = "HelpArrow";
        }
        GameObject go = GameObject.Find(target.ToString());
        // If no object has the target's name, the arrow is unparented and its local position is
        // then a world position.
        arrow.transform.parent = go == null ? null : go.transform;
        arrow.transform.localPosition = new Vector3(0f, 0f, -1f);
        arrow.SetActive(true);
    }
}
