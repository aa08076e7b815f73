/*
 * Runs a shop character that can be dressed: one shirt mesh and one trouser mesh are shown by
 * index, and their textures and the shoe texture are taken from material arrays. Each change also
 * fires a one-frame animator parameter. Every choice is written to PlayerPrefs at once, so keys
 * such as ShirtNum, PantMatNum, ShoeMatNum and the CurrentApplied* IDs are the state these methods
 * share with the rest of the store. On enable the component snapshots the saved outfit, clears the
 * running price, redresses from the prefs a frame later and decides whether the price and buy
 * button show. The Set*Price methods keep a cost per slot and show the sum in the GUI price tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store view custom character.
/// </summary>
public class StoreViewCustomCharacter : MonoBehaviour
{

    public GameObject storeClothPriceBG;
    public GameObject storeClothBuyButton;
    public GameObject _Full_Dress;
    public GameObject _shoe_;
    public static Material Mat_Shirt;
    public static Material Mat_Pant;
    public static Material Mat_Shoe;
    /// <summary>
    /// Awake sets this, so it points at the most recently woken copy, and the methods that go
    /// through instance act on that copy, not on this.
    /// </summary>
    public static StoreViewCustomCharacter instance;

    /// <summary>
    /// Names of animator bool parameters, each passed to playOnce.
    /// </summary>
    string anim_ShopIdle = "ShopIdle";
    string anim_ShopPant = "ShopPant";
    string anim_ShopShirt = "ShopShirt";
    string anim_ShopShoes1 = "ShopShoes1";
    string anim_ShopShoes2 = "ShopShoes2";
    string anim_ShopShoes3 = "ShopShoes3";

    Animator thisAnimator;
    public GameObject ShirtsGridParent;
    public GameObject PantsGridParent;
    public GameObject ShoesGridParent;

    public GameObject shirtsButton;
    public GameObject pantsButton;
    public GameObject shoesButton;

    /// <summary>
    /// The currentApplied* fields hold store item IDs from the CurrentApplied* prefs keys, while
    /// the original* fields hold mesh and material indices; SetOriginalCostume writes both back.
    /// </summary>
    private int currentAppliedShirt;
    private int currentAppliedPant;
    private int originalPant;
    private int originalShirt;
    private int originalPantMatNum;
    private int originalShirtMatNum;
    private int originalShoeMatNum;
    private int currentAppliedShoe;
    private bool isOriginalFullCostume = false;
    [Header("Shirts")]
    public GameObject[] _Shirt_ = new GameObject[6];
    public Material[] _Shirtmaterials = new Material[13];
    [Header("Pants")]
    public GameObject[] _Pant_ = new GameObject[5];
    public Material[] _Pantmaterials = new Material[11];

    public Material[] _Shoematerials = new Material[4];

    /// <summary>
    /// This is the sum of the three slot costs. CalculateTotalPrice rebuilds it, and DeductPrice
    /// only lowers it.
    /// </summary>
    public int totalcost;
    int Shirtcost;
    int Pantcost;
    int shoecost;

    void Awake()
    {
        instance = this;
        thisAnimator = GetComponent<Animator>();
        // Item 0 of each kind is marked bought on every Awake, so the default outfit counts as
        // owned in DisplayOrHidePriceAndBuyButton.
        PlayerPrefs.SetInt("ShirtBought_" + 0, 1);
        PlayerPrefs.SetInt("PantBought_" + 0, 1);
        PlayerPrefs.SetInt("ShoesBought_" + 0, 1);
    }

    public void UpdateGlowOnSelected()
    {
        ShirtsGridParent.GetComponent<ShowSelectedShirt>().GlowSelectedShirt();
        PantsGridParent.GetComponent<ShowSelectedPant>().GlowSelectedPant();
        ShoesGridParent.GetComponent<ShowSelectedShoes>().GlowSelectedShoes();
    }

    void OnEnable()
    {
        originalPant = 0;
        originalShirt = 0;
        originalPantMatNum = 0;

        storeClothPriceBG.SetActive(false);
        storeClothBuyButton.SetActive(false);

        if (gameObject.activeSelf)
        {
            StartCoroutine(playOnce(anim_ShopIdle));
        }

        // Snapshot of the saved outfit, taken on every enable and after each purchase.
        // SetOriginalCostume restores exactly these values, so shop changes can be reverted until then.
        KeepCurrentCostume();

        ResetConstimeCosts();

        // The redress happens a frame later, but DisplayOrHidePriceAndBuyButton below reads only
        // the CurrentApplied* prefs, so it doesn't wait for the meshes.
        StartCoroutine(ApplySavedCostume());
        DisplayOrHidePriceAndBuyButton();
        GUIManager.instance.shouldGetBackToClothsStore = false;

        instance.shirtsButton.transform.Find("Tag").gameObject.SetActive(false);
        instance.pantsButton.transform.Find("Tag").gameObject.SetActive(false);
        instance.shoesButton.transform.Find("Tag").gameObject.SetActive(false);
    }


    IEnumerator ApplySavedCostume()
    {
        yield return null;

        // The static Mat_* fields are kept for other code. SetCharacterShirt and SetCharacterPant
        // take their textures from the prefs index instead.
        Mat_Shirt = _Shirtmaterials[PlayerPrefs.GetInt("ShirtMatNum", 0)];
        Mat_Pant = _Pantmaterials[PlayerPrefs.GetInt("PantMatNum", 0)];
        Mat_Shoe = _Shoematerials[PlayerPrefs.GetInt("ShoeMatNum", 0)];
        // No material setter is needed here, because the saved PantMatNum and ShirtMatNum are
        // already in prefs where the mesh setters read them.
        SetCharacterPant(PlayerPrefs.GetInt("PantNum", 0));
        SetCharacterShirt(PlayerPrefs.GetInt("ShirtNum", 0));
        // The shoe has no mesh index, so its saved material number is both its texture and the
        // value written back.
        SetCharacterShoe(PlayerPrefs.GetInt("ShoeMatNum", 0));
    }

    /// <summary>
    /// Makes the saved outfit the one SetOriginalCostume returns to.
    /// </summary>
    public void KeepCurrentCostume()
    {
        // Each slot keeps two values: a store ID from CurrentApplied* and a mesh or material index
        // from the saved outfit, each defaulting to 0 when the key is absent.
        currentAppliedPant = GetCurrentAppliedPant();
        originalPant = PlayerPrefs.GetInt("PantNum", 0);
        originalPantMatNum = PlayerPrefs.GetInt("PantMatNum", 0);

        currentAppliedShirt = GetCurrentAppliedShirt();
        originalShirtMatNum = PlayerPrefs.GetInt("ShirtMatNum", 0);
        originalShirt = PlayerPrefs.GetInt("ShirtNum", 0);

        currentAppliedShoe = GetCurrentAppliedShoes();
        originalShoeMatNum = PlayerPrefs.GetInt("ShoeMatNum", 0);
    }

    /// <summary>
    /// Cancel Customizations Chages.
    /// </summary>
    public void SetOriginalCostume()
    {
        // The material is set before the mesh because SetCharacterPant reads PantMatNum from
        // prefs. For example, originalPantMatNum 3 and originalPant 2 show mesh 2 with the texture
        // of _Pantmaterials[3].
        SetPantMaterial(originalPantMatNum);
        SetCharacterPant(originalPant);
        SetCurrentAppliedPant(currentAppliedPant);

        SetShirtMaterial(originalShirtMatNum);
        SetCharacterShirt(originalShirt);
        SetCurrentAppliedShirt(currentAppliedShirt);

        // One call restores the shoe, because its index is both the texture and the saved
        // ShoeMatNum.
        SetCharacterShoe(originalShoeMatNum);
        SetCurrentShoes(currentAppliedShoe);
    }

    void OnDisable()
    {

    }

    // Use this for initialization
    void Start()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(playOnce(anim_ShopIdle));
        }
    }

    public IEnumerator playOnce(string eventName)
    {
        // The bool is true for exactly one frame, so only a transition checked in that frame sees
        // it.
        thisAnimator.SetBool(eventName, true);
        yield return null;
        thisAnimator.SetBool(eventName, false);
    }

    /// <summary>
    /// These are the same lookups as ApplySavedCostume, but no mesh changes. A saved index past an
    /// array's end throws IndexOutOfRangeException.
    /// </summary>
    public void SetMatFirstTime()
    {
        Mat_Shirt = _Shirtmaterials[PlayerPrefs.GetInt("ShirtMatNum", 0)];
        Mat_Pant = _Pantmaterials[PlayerPrefs.GetInt("PantMatNum", 0)];
        Mat_Shoe = _Shoematerials[PlayerPrefs.GetInt("ShoeMatNum", 0)];
    }

    /// <summary>
    /// Dress up Models
    /// </summary>
    public void SetCharacterShirt(int shirtNum)
    {
        // StartCoroutine can't start on an inactive GameObject, so the animation is skipped there
        // while the dressing below still runs.
        if (gameObject.activeSelf)
        {
            StartCoroutine(playOnce(anim_ShopShirt));
        }

        // shirtNum is a mesh index into _Shirt_, or -1 for no shirt. Everything is hidden first so at
        // most one shirt shows. The texture comes from ShirtMatNum, so set the material first.
        for (int a = 0; a < _Shirt_.Length; a++)
        {
            _Shirt_[a].SetActive(false);
        }
        if (shirtNum != -1)
        {
            // ShirtNum is saved only when a shirt is shown; with -1 the last saved value stays.
            PlayerPrefs.SetInt("ShirtNum", shirtNum);
            _Shirt_[shirtNum].SetActive(true);
            // Renderer.material gives this renderer its own material instance, so changing its
            // texture leaves the shared asset alone.
            _Shirt_[shirtNum].GetComponent<Renderer>().material.mainTexture = _Shirtmaterials[PlayerPrefs.GetInt("ShirtMatNum", 0)].mainTexture;
        }
        instance.SetIsFullCostumeSelected(false);
    }

    /// <summary>
    /// Init Shirt.
    /// </summary>
    public void GetCharacterShirt()
    {
        // This redraws the saved shirt the same way SetCharacterShirt does, but with no animation
        // and no prefs write.
        for (int a = 0; a < _Shirt_.Length; a++)
        {
            _Shirt_[a].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ShirtNum", 0) != -1)
        {
            _Shirt_[PlayerPrefs.GetInt("ShirtNum", 0)].SetActive(true);
            _Shirt_[PlayerPrefs.GetInt("ShirtNum", 0)].GetComponent<Renderer>().material.mainTexture = _Shirtmaterials[PlayerPrefs.GetInt("ShirtMatNum", 0)].mainTexture;
        }
    }

    /// <summary>
    /// Sets the shirt material.
    /// </summary>
    public void SetShirtMaterial(int matNum)
    {
        // No mesh changes here, so SetCharacterShirt must be called afterwards for the new texture
        // to show.
        PlayerPrefs.SetInt("ShirtMatNum", matNum);
        Mat_Shirt = _Shirtmaterials[matNum];
    }
    /// <summary>
    /// Sets the pant material.
    /// </summary>
    public void SetPantMaterial(int matNum)
    {
        PlayerPrefs.SetInt("PantMatNum", matNum);
        Mat_Pant = _Pantmaterials[matNum];
    }

    /// <summary>
    /// Sets the character pant.
    /// </summary>
    public void SetCharacterPant(int pantNum)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(playOnce(anim_ShopPant));
        }

        // _Pant_ must hold at least five entries. pantNum is a mesh index below its length, or -1 for no
        // trousers.
        for (int a = 0; a < 5; a++)
        {
            _Pant_[a].SetActive(false);
        }

        if (pantNum != -1)
        {
            PlayerPrefs.SetInt("PantNum", pantNum);
            _Pant_[pantNum].SetActive(true);
            _Pant_[pantNum].GetComponent<Renderer>().material.mainTexture = _Pantmaterials[PlayerPrefs.GetInt("PantMatNum", 0)].mainTexture;
        }

        instance.SetIsFullCostumeSelected(false);
    }

    /// <summary>
    /// Init Pant.
    /// </summary>
    public void GetCharacterPant()
    {
        for (int a = 0; a < 5; a++)
        {
            _Pant_[a].SetActive(false);
        }
        if (PlayerPrefs.GetInt("PantNum", 0) != -1)
        {
            _Pant_[PlayerPrefs.GetInt("PantNum", 0)].SetActive(true);
            _Pant_[PlayerPrefs.GetInt("PantNum", 0)].GetComponent<Renderer>().material.mainTexture = _Pantmaterials[PlayerPrefs.GetInt("PantMatNum", 0)].mainTexture;
        }
    }

    /// <summary>
    /// Sets the character shoe.
    /// </summary>
    public void SetCharacterShoe(int matNum)
    {
        if (gameObject.activeSelf)
        {
            int roll;
            // Range with int arguments excludes the upper bound, so roll is 1 to 99: 1–32 plays
            // Shoes1, 33–65 plays Shoes2 and 66–99 plays Shoes3.
            roll = UnityEngine.Random.Range(1, 100);

            if (roll < 33)
            {
                StartCoroutine(playOnce(anim_ShopShoes1));
            }
            else if (roll < 66)
            {
                StartCoroutine(playOnce(anim_ShopShoes2));
            }
            else
            {
                StartCoroutine(playOnce(anim_ShopShoes3));
            }
        }

        // matNum indexes _Shoematerials directly (0..3 with the default size); there is no hidden-shoe
        // value like -1.
        _shoe_.GetComponent<Renderer>().material.mainTexture = _Shoematerials[matNum].mainTexture;
        PlayerPrefs.SetInt("ShoeMatNum", matNum);
    }

    public void GetCharacterShoe()
    {
        // This shows the saved shoe texture with no animation and no prefs write.
        _shoe_.GetComponent<Renderer>().material.mainTexture = _Shoematerials[PlayerPrefs.GetInt("ShoeMatNum", 0)].mainTexture;
    }

    public bool GetIsFullCostumeSelected()
    {
        return false;
    }

    public void SetIsFullCostumeSelected(bool flag)
    {
        PlayerPrefs.SetInt("isFullCoustumeSelected", 0);
    }

    public int GetCurrentAppliedShoes()
    {
        return PlayerPrefs.GetInt("CurrentAppliedShoes", 0);
    }

    public void SetCurrentShoes(int shoeId)
    {
        PlayerPrefs.SetInt("CurrentAppliedShoes", shoeId);
    }

    public int GetCurrentAppliedPant()
    {
        return PlayerPrefs.GetInt("CurrentAppliedPant", 0);
    }

    public void SetCurrentAppliedPant(int pantId)
    {
        PlayerPrefs.SetInt("CurrentAppliedPant", pantId);
    }

    public int GetCurrentAppliedShirt()
    {
        return PlayerPrefs.GetInt("CurrentAppliedShirt", 0);
    }

    /// <summary>
    /// The Des setters only store strings; no code in this class reads them back.
    /// </summary>
    public void SetCurrentShoesDes(string des)
    {
        PlayerPrefs.SetString("CurrentShoestDes", des);
    }

    public void SetCurrentPantDes(string des)
    {
        PlayerPrefs.SetString("CurrentPantDes", des);
    }

    public void SetCurrentShirtDes(string des)
    {
        PlayerPrefs.SetString("CurrentShirtDes", des);
    }

    public void SetCurrentAppliedShirt(int shirtId)
    {
        PlayerPrefs.SetInt("CurrentAppliedShirt", shirtId);
    }

    /*********************This is for price calculation ******************/
    /// <summary>
    /// Calculates the Totalcost
    /// </summary>
    public void CalculateTotalPrice()
    {
        totalcost = Shirtcost + Pantcost + shoecost;
        // Example: shirt 100, trousers 0 and shoes 50 make the tag show 150.
        GUIManager.instance.storeClothPriceTag.text = totalcost.ToString();
    }

    public void ResetConstimeCosts()
    {
        totalcost = 0;
        Shirtcost = 0;
        Pantcost = 0;
        shoecost = 0;
        instance.shirtsButton.transform.Find("Tag").gameObject.SetActive(false);
        instance.pantsButton.transform.Find("Tag").gameObject.SetActive(false);
        instance.shoesButton.transform.Find("Tag").gameObject.SetActive(false);
    }

    /// <summary>
    /// ID is a 1-based store ID, so ID 3 reads customizationData[2], and -1 means no item and a
    /// cost of 0. The slot cost is returned after the total is refreshed.
    /// </summary>
    public int SetShirtPrice(int ID)
    {
        if (ID == -1)
        {
            Shirtcost = 0;
        }

        else
        {
            Shirtcost = StoreData.instance.customizationData[ID - 1].getPrice();
        }
        CalculateTotalPrice();
        return Shirtcost;
    }

    /// <summary>
    /// These getters read the same table as the setters without touching any cost; shirts, trousers
    /// and shoes all share one price table indexed by ID - 1.
    /// </summary>
    public int GetShirtPrice(int ID)
    {
        return (StoreData.instance.customizationData[ID - 1].getPrice());
    }
    public int GetPantPrice(int ID)
    {
        return (StoreData.instance.customizationData[ID - 1].getPrice());
    }
    /// <summary>
    /// Deducts the Price from total price
    /// </summary>
    /// <param name="price"></param>
    public void DeductPrice(int price)
    {
        // Only the total drops; the slot costs stay. For example, a total of 150 less 100 shows
        // 50, but the next Set*Price call rebuilds the full sum.
        totalcost -= price;
        GUIManager.instance.storeClothPriceTag.text = totalcost.ToString();
    }

    public int SetPantPrice(int ID)
    {
        if (ID == -1)
        {
            Pantcost = 0;
        }

        else
        {
            Pantcost = StoreData.instance.customizationData[ID - 1].getPrice();
        }
        CalculateTotalPrice();

        return Pantcost;
    }

    /// <summary>
    /// Same as SetShirtPrice, for the shoe slot.
    /// </summary>
    public int SetSoePrice(int ID)
    {
        if (ID == -1)
        {
            shoecost = 0;
        }

        else
        {
            shoecost = StoreData.instance.customizationData[ID - 1].getPrice();
        }
        CalculateTotalPrice();
        return shoecost;
    }

    public int GetShoePrice(int ID)
    {
        return (StoreData.instance.customizationData[ID - 1].getPrice());
    }

    /// <summary>
    /// Displays the or hide Price and Buy Button as per the condition.
    /// </summary>
    public void DisplayOrHidePriceAndBuyButton()
    {
        // These locals hide the fields of the same names and are read fresh from prefs.
        int currentAppliedShirt = GetCurrentAppliedShirt();
        int currentAppliedPant = GetCurrentAppliedPant();
        int currentAppliedShoe = GetCurrentAppliedShoes();

        // Both are hidden only when the applied shirt, trousers and shoes all have a Bought flag
        // of 1. For example, shirt 0 (marked bought in Awake) with unbought trousers 2 shows them.
        if (PlayerPrefs.GetInt("ShirtBought_" + currentAppliedShirt, 0) == 1)
        {
            if (PlayerPrefs.GetInt("PantBought_" + currentAppliedPant, 0) == 1 && PlayerPrefs.GetInt("ShoesBought_" + currentAppliedShoe, 0) == 1)
            {
                storeClothPriceBG.SetActive(false);
                storeClothBuyButton.SetActive(false);
            }
            else
            {
                storeClothPriceBG.SetActive(true);
                storeClothBuyButton.SetActive(true);
            }
        }
        else
        {
            storeClothPriceBG.SetActive(true);
            storeClothBuyButton.SetActive(true);
        }
    }
}
