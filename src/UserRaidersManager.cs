/*
 * Lists a team's players in a scroll list, one row per player. Each row shows the player's name
 * and level, and the assist pet's name when the pet controller returns a pet for it. When there
 * are no players, it shows an empty-list text instead.
 */
using UnityEngine;

// The clear teams of a dungeon's last floor: the players who cleared it and the pet they led.
public class UserRaidersManager : MonoBehaviour
{
    [SerializeField]
    private ScrollList teamList;
    [SerializeField]
    private MDSQYText lab_Empty;

    public static UserRaidersManager CreateUserRaiders()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/UserRaidersManager", LoadType.GAMEOBJECT);
        return (Object.Instantiate(prefab) as GameObject).GetComponent<UserRaidersManager>();
    }

    /// <summary>
    /// Hiding only deactivates the object and returns false, leaving the old rows in place. Showing
    /// rebuilds the rows from scratch and returns true.
    /// </summary>
    public bool SetVisible(bool visible, int floorid, ChallengeTeam team)
    {
        gameObject.SetActive(visible);
        if (!visible)
            return false;
        teamList.AllReset();
        // A null players array counts as empty, so no rows are added and the empty-list text is
        // shown.
        Player[] players = team.players ?? new Player[0];
        for (int i = 0; i < players.Length; i++)
        {
            AdventureItem item = AdventureItem.Create();
            Pet pet = onApplicationLaunched.petController.getPetObject(players[i].assisPet);
            item.SetText(players[i].name + " " + TALVENO.YEString(16605, players[i].level) + (pet == null ? string.Empty : " " + pet.name));
            item.transform.position = teamList.GetPos(i);
            teamList.AddScrollItem(item.gameObject);
        }
        teamList.UpdateHeight(true);
        lab_Empty.text = players.Length == 0 ? StringsController.GetString(16615) : string.Empty;
        return true;
    }

    public string getTitleName()
    {
        return StringsController.GetString(16506);
    }

    public bool onBack()
    {
        return true;
    }
}
