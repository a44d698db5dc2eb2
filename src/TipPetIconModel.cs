/*
 * Fills a pet avatar from SystemConfig.PetTable. Icon, border and main-property sprites come from
 * the pet's fields, and the border and property names are mapped through GlobalPetsController. The
 * secondary property is hidden when it is "0". The break-through border and level are hidden when
 * added_level is "0". The star sprite is set last and scaled down.
 */
using UnityEngine;

public class TipPetIconModel : MonoBehaviour {

    public UISprite Icon;
    public UISprite IconBG;
    public UISprite Border;
    public UISprite MainProp;
    public UISprite SecdProp;
    public UISprite TuPoLevel;
    public UISprite TuPoBorder;
    public UISprite spStar;
    public GameObject peiyu;
    public string PetID;

	void Start () {
	
	}

    public void SetPetInfo(string PetID)
    {
        var pet = (SystemStruct.Pet)SystemConfig.PetTable[PetID];
        Icon.spriteName = pet.pet_icon;
        Border.spriteName = GlobalPetsController.GetCurrentFrameName(pet.pet_star);
        MainProp.spriteName = GlobalPetsController.GetCurrentMainPropName(pet.main_property);
        IconBG.spriteName = "avatar_bg" + pet.main_property;
        if (pet.secondary_property != "0")
        {
            NGUITools.SetActive(SecdProp.gameObject, true);
            SecdProp.spriteName = GlobalPetsController.GetCurrentSecondPropName(pet.secondary_property);
        }
        else
        {
            NGUITools.SetActive(SecdProp.gameObject, false);
        }
        if (pet.added_level != "0")//有突破等级
        {
            NGUITools.SetActive(TuPoBorder.gameObject, true);
            NGUITools.SetActive(TuPoLevel.gameObject, true);
            // The level is appended to the sprite name, so added_level "3" selects "004_shuzi3".
            TuPoLevel.spriteName = "004_shuzi" + pet.added_level;
        }
        else
        {
            NGUITools.SetActive(TuPoBorder.gameObject, false);
            NGUITools.SetActive(TuPoLevel.gameObject, false);
        }
        // peiyu shows only for a pet of max level 1.
        if (pet.max_level == "1")
        {
            NGUITools.SetActive(peiyu, true);
        }
        else
        {
            NGUITools.SetActive(peiyu, false);
        }
        spStar.spriteName = "004_star" + pet.pet_star;
        // MakePixelPerfect sizes the star to its sprite first, so the 0.8 scale that follows
        // shrinks that size and is not undone by it.
        spStar.MakePixelPerfect();
        spStar.transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }

}
