using System.Collections.Generic;

// The pet table and the player's pets and skill books.
public class PetDataController
{
    public List<Pet> ownedPetsArray = new List<Pet>();
    public List<Pet> ownedSkillBookArray = new List<Pet>();
    private Dictionary<int, PetData> petDatas = new Dictionary<int, PetData>();

    // set once the team (the pet box) has been extended; kept with the player in player.json
    public bool hasBeenExtendedTeam
    {
        get { return onApplicationLaunched.playerController.prefs.extendedTeam; }
        set { onApplicationLaunched.playerController.prefs.extendedTeam = value; }
    }

    public PetDataController()
    {
        foreach (PetData pd in DungeonsController.LoadTable<PetData>("petData"))
        {
            petDatas[pd.number] = pd;
        }
    }

    public Pet getPetObject(AssisPet ap)
    {
        PetData pd;
        if (ap == null || !petDatas.TryGetValue(ap.petNum, out pd))
            return null;
        return new Pet(pd, ap.lv);
    }
}
