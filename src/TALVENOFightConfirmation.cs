/*
 * Fills a confirmation card for a chosen floor, helper and lent pet, and passes the start tap to
 * part 1. freshView works out the cost shown, scaling it when the dungeon UI is of type 1, and
 * labels the lent pet through the pet controller.
 */
using UnityEngine;

// The fight confirmation: the floor, its cost and waves, and the helper with the pet lent;
// its start button (OnBtnConfirm) goes on in part 1.
public class TALVENOFightConfirmation : MonoBehaviour
{
    [SerializeField]
    private MDSQYText lab_Floor;
    [SerializeField]
    private MDSQYText lab_Cost;
    [SerializeField]
    private MDSQYText lab_Waves;
    [SerializeField]
    private MDSQYText lab_Helper;
    [SerializeField]
    private MDSQYText lab_Pet;
    [SerializeField]
    private MDSQYText lab_Start;

    public static TALVENOFightConfirmation CreateFightConfirmation()
    {
        Object prefab = PrefabLoader.getPrefab("Pack/TALVENOFightConfirmation", LoadType.GAMEOBJECT);
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        return obj.GetComponent<TALVENOFightConfirmation>();
    }

    public void freshView(SubDungeons sub, Player helper, AssisPet pet, DungeonsUI dui)
    {
        int cost = sub.costPower;
        if (dui.type == 1)
        {
            // For type 1 the base cost is multiplied by the factor and rounded; for example, 10
            // with factor 1.5 shows 15. Other types show the base cost.
            cost = MathHelper.MidpointRounding(sub.costPower * dui.factor);
        }
        lab_Floor.text = sub.floorname;
        lab_Cost.text = TALVENO.YEString(1078, cost);
        lab_Waves.text = TALVENO.YEString(1079, sub.waves);
        lab_Helper.text = helper.name + " " + TALVENO.YEString(16605, helper.level);
        // p is used without a null check, so the assist pet must resolve to a pet object here.
        Pet p = onApplicationLaunched.petController.getPetObject(pet);
        lab_Pet.text = p.name + " " + TALVENO.YEString(16605, p.lv);
        lab_Start.text = StringsController.GetString(16608);
    }

    void OnBtnConfirm()
    {
        TALVENOPart1Controller.part1Instance.FightConfirmOK();
    }
}
