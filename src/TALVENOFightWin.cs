using UnityEngine;

// The result of a won adventure: the experience and coins it gave.
public class TALVENOFightWin : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Exp;
    [SerializeField]
    private MDSQYText lab_Coin;

    public static TALVENOFightWin CreateFightWinView()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOFightWin", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<TALVENOFightWin>();
    }

    public void freshUIWithWinBattle(WinBattleReponse wbr)
    {
        WinBattle win = wbr.data[0];
        lab_Exp.text = TALVENO.YEString(16612, win.exp);
        lab_Coin.text = TALVENO.YEString(16613, win.coin);
    }

    // back from a pet's details: the result shows again
    public void OnBtnBack()
    {
        gameObject.SetActive(true);
    }
}
