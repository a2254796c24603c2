/*
 * Keeps the player's gem balance in an ObscuredInt and flags the player as a cheater when
 * tampering is reported. Awake sets the crypto keys and then runs Load, which reads the gems entry
 * from the ES2 save and range-checks it. Start registers two detectors, and both of their
 * callbacks lead to OnFingHackerDetected, which writes a confirmhack entry, sets the shared
 * GameController.fingHacker flag and, when online, saves and disconnects. AddGem and RemoveGem
 * change the balance, write it back through Save and refresh the HUD counter. Spent and
 * HasPurchased track spending against a saved purchase marker.
 */
using UnityEngine;
using ES2Types;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using UnityEngine.Events;

public class GoodsController : MonoBehaviour
{    
    /// <summary>
    /// Running total of the amounts passed to Spent in this session; nothing in this class saves
    /// it, so it starts at zero each time the component loads.
    /// </summary>
    private int spent;


    private ObscuredInt fuk = 99;
    private ObscuredInt fukfuk = 99999;
    private ObscuredInt fukfuks = 9999;
    private ObscuredInt fukfukss = 999;
    private ObscuredUInt fukfukfuk = 1;
    private ObscuredUInt fukfukfuk2 =2;
    private ObscuredUInt fukfukfuk3 =3;
    private ObscuredUInt fukfukfuk4 = 4;
    private ObscuredUInt fukfukfuk5 = 5;
    private ObscuredUInt fukfukfuk6 = 6;
    private ObscuredUInt fukfukfuk7 = 7;
    private ObscuredUInt fukfukfuk8 = 8;
    private ObscuredUInt fukfukfuk9 = 9;
    private ObscuredUInt fukfukfuk10 = 10;
    private ObscuredUInt fukfukfuk11 = 11;
    private ObscuredUInt fukfukfuk12 = 12;
    private ObscuredUInt fukfukfuk13 = 13;
    private ObscuredUInt fukfukfuk14 = 14;
    private ObscuredUInt fukfukfuk15 = 15;
    private ObscuredUInt fukfukfuk16 = 16;
    private ObscuredUInt fukfukfuk17 = 17;
    private ObscuredUInt fukfukfuk18 = 18;
    private ObscuredUInt fukfukfuk19 = 19;
    private ObscuredUInt fukfukfuk20 = 20;
    private ObscuredUInt fukfukfuk21 = 21;
    private ObscuredUInt fukfukfuk22 = 22;
    private ObscuredUInt fukfukfuk23 = 23;
    private ObscuredUInt fukfukfuk24 = 24;
    private ObscuredUInt fukfukfuk25 = 25;
    private ObscuredUInt fukfukfuk26 = 26;
    private ObscuredUInt fukfukfuk27 = 27;
    private ObscuredUInt fukfukfuk28 = 28;
    private ObscuredUInt fukfukfuk29 = 29;
    private ObscuredUInt fukfukfuk30 = 30;
    private ObscuredUInt fukfukfuk31 = 31;
    private ObscuredUInt fukfukfuk32 = 32;
    private ObscuredUInt fukfukfuk33 = 33;
    private ObscuredUInt fukfukfuk34 = 34;
    private ObscuredUInt fukfukfuk35 = 35;
    private ObscuredUInt fukfukfuk36 = 36;
    private ObscuredUInt fukfukfuk37 = 37;
    private ObscuredUInt fukfukfuk38 = 38;
    private ObscuredUInt fukfukfuk39 = 39;
    private ObscuredUInt fukfukfuk40 = 40;
    private ObscuredUInt fukfukfuk41 = 41;
    private ObscuredUInt fukfukfuk42 = 42;
    private ObscuredUInt fukfukfuk43 = 43;
    private ObscuredUInt fukfukfuk44 = 44;
    private ObscuredUInt fukfukfuk45 = 45;
    private ObscuredUInt fukfukfuk46 = 46;
    private ObscuredUInt fukfukfuk47 = 47;
    private ObscuredUInt fukfukfuk48 = 48;
    private ObscuredUInt fukfukfuk49 = 49;
    private ObscuredUInt fukfukfuk50 = 50;
    private ObscuredUInt fukfukfuk51 = 51;
    private ObscuredUInt fukfukfuk52 = 52;
    private ObscuredUInt fukfukfuk53 = 53;
    private ObscuredUInt fukfukfuk54 = 54;
    private ObscuredUInt fukfukfuk55 = 55;
    private ObscuredUInt fukfukfuk56 = 56;
    private ObscuredUInt fukfukfuk57 = 57;
    private ObscuredUInt fukfukfuk58 = 58;
    private ObscuredUInt fukfukfuk59 = 59;
    private ObscuredUInt fukfukfuk60 = 60;
    private ObscuredUInt fukfukfuk61 = 61;
    private ObscuredUInt fukfukfuk62 = 62;
    private ObscuredUInt fukfukfuk63 = 63;
    private ObscuredUInt fukfukfuk64 = 64;
    private ObscuredUInt fukfukfuk65 = 65;
    private ObscuredUInt fukfukfuk66 = 66;
    private ObscuredUInt fukfukfuk67 = 67;
    private ObscuredUInt fukfukfuk68 = 68;
    private ObscuredUInt fukfukfuk69 = 69;
    private ObscuredUInt fukfukfuk70 = 70;
    private ObscuredUInt fukfukfuk71 = 71;
    private ObscuredUInt fukfukfuk72 = 72;
    private ObscuredUInt fukfukfuk73 = 73;
    private ObscuredUInt fukfukfuk74 = 74;
    private ObscuredUInt fukfukfuk75 = 75;
    private ObscuredUInt fukfukfuk76 = 76;
    private ObscuredUInt fukfukfuk77 = 77;
    private ObscuredUInt fukfukfuk78 = 78;
    private ObscuredUInt fukfukfuk79 = 79;
    private ObscuredUInt fukfukfuk80 = 80;
    private ObscuredUInt fukfukfuk81 = 81;
    private ObscuredUInt fukfukfuk82 = 82;
    private ObscuredUInt fukfukfuk83 = 83;
    private ObscuredUInt fukfukfuk84 = 84;
    private ObscuredUInt fukfukfuk85 = 85;
    private ObscuredUInt fukfukfuk86 = 86;
    private ObscuredUInt fukfukfuk87 = 87;
    private ObscuredUInt fukfukfuk88 = 88;
    private ObscuredUInt fukfukfuk89 = 89;
    private ObscuredUInt fukfukfuk90 = 90;
    private ObscuredUInt fukfukfuk91 = 91;
    private ObscuredUInt fukfukfuk92 = 92;
    private ObscuredUInt fukfukfuk93 = 93;
    private ObscuredUInt fukfukfuk94 = 94;
    private ObscuredUInt fukfukfuk95 = 95;
    private ObscuredUInt fukfukfuk96 = 96;
    private ObscuredUInt fukfukfuk97 = 97;
    private ObscuredUInt fukfukfuk98 = 98;
    private ObscuredUInt fukfukfuk99 = 99;
    private ObscuredBool fukingbool = false;
    private ObscuredBool fukingbool2 = true;


    void Awake()
    {
        // Both keys are set before Load runs, so the saved value is read only after the keys are
        // in place.
        ObscuredPrefs.CryptoKey = Definitions.AAEnKey;
        ObscuredInt.SetNewCryptoKey(92173826);
        Load();

    }

    void Start()
    {
      
        // The injection callback logs its own analytics event and then runs the same handling as
        // this detector.
        ObscuredCheatingDetector.StartDetection( OnFingHackerDetected );
        InjectionDetector.StartDetection(OnInjectionDetected);
        // Pushes the balance that Load produced in Awake to the HUD counter.
        GameController.instance.hud.uiGems.UpdateGemCount(Gems);

       
    }

    /// <summary>
    /// Lets other code trigger the same handling as a detected cheat.
    /// </summary>
    public void ManWTF()
    {
        OnFingHackerDetected();
    }

void OnInjectionDetected()
{
    MyAnalytics.LogSuccess("DLLINJECTION");
     OnFingHackerDetected();
}

/// <summary>
/// Writes "true" under the confirmhack tag and sets the shared flag on every call. In offline mode
/// it stops there; online, it also saves the game and drops the network connection.
/// </summary>
void OnFingHackerDetected()
{
    ES2.Save( "true" ,Definitions.m_CharacterSavePath + "&tag=confirmhack");
    GameController.fingHacker = true;
    MyAnalytics.LogWTF("ConfirmedHack","ConfirmedHack");
    
    if(!PhotonNetwork.offlineMode)
    {
        // Game state is saved before the connection is dropped.
        GameController.instance.Save(); 
        GameController.instance.networkManager.Disconnect();
    }
}
    
    /// <summary>
    /// Stays 0 when the save has no gems entry.
    /// </summary>
    private ObscuredInt gems = 0;
	
	void Load() 
	{
		if( ES2.Exists(Definitions.m_CharacterSavePath + "&tag=gems") )
        {
			gems = ES2.Load<int>(Definitions.m_CharacterSavePath + "&tag=gems");

            
		}

        // Accepts only 0 to 10000 inclusive. A loaded 10001 or -1 sets the hack flag, logs it
        // against the uid and zeroes the balance. The zero reaches the save only on the next
        // AddGem or RemoveGem.
        if (gems > 10000 || gems < 0)
        {
            ES2.Save("true", Definitions.m_CharacterSavePath + "&tag=confirmhack");
            GameController.fingHacker = true;
            gems = 0;
            MyAnalytics.LogWTF(GameController.instance.uid, "PlusOrMinusGG");
        }
        }

	private void Save() 
	{
		// Converts to a plain int so the save stores an ordinary int under the gems tag, which
		// Load and RefreshFromSave read back as int.
		int _gems = gems;
		
		ES2.Save(_gems, Definitions.m_CharacterSavePath + "&tag=gems");
	}

    public int Gems
    {
        get { return gems; }
    }

    /// <summary>
    /// The hacker flag only adds a log entry; the purchase marker is written either way. Purchased
    /// checks only that the key exists, so the stored value does not matter.
    /// </summary>
    public void HasPurchased()
    {
        if (GameController.fingHacker)
        {
            MyAnalytics.LogWTF(GameController.instance.uid, "Hacker purchase");
        }

        ES2.Save(true, Definitions.m_CharacterSavePath + "&tag=purchased");

    }

    public void Spent(int i)
    {
        spent+=i;
        // Example: Spent(500) then Spent(300) gives 800, which is over 750, so without a purchase
        // the fuknut entry is saved and logged. Every later call while the total stays above 750
        // and nothing is purchased saves and logs again.
        if (spent > 750 && !Purchased())
        {
            ES2.Save(true, Definitions.m_CharacterSavePath + "&tag=fuknut");
            MyAnalytics.LogWTF(GameController.instance.uid, "BIGSPENDER");
        }
    }

    public bool Purchased()
    {
        return ES2.Exists(Definitions.m_CharacterSavePath + "&tag=purchased");
    }
    
    /// <summary>
    /// Unlike AddGem, this also saves the whole game through GameController. A balance that drops
    /// below 0 here is saved as is; the next Load then sets the hack flag and resets it to 0.
    /// </summary>
    public void RemoveGems(int quantity)
    {
        GameController.instance.sound.PlaySfx(Sfx.gem);
        gems -= quantity;
        Save();
        GameController.instance.hud.uiGems.UpdateGemCount(Gems);
        GameController.instance.Save();
    }
    
    /// <summary>
    /// A saved balance above 10000 causes the next Load to reset it to 0 and set the hack flag.
    /// </summary>
    public void AddGem(int quantity) 
    {
        GameController.instance.sound.PlaySfx(Sfx.gem);
        gems += quantity;
        Save();
        GameController.instance.hud.uiGems.UpdateGemCount(Gems);
    }

    /// <summary>
    /// Reloads the balance without the range check that Load applies. A missing entry resets it to
    /// 0. The HUD is refreshed in both branches.
    /// </summary>
    public void RefreshFromSave()
    {
        if (ES2.Exists(Definitions.m_CharacterSavePath + "&tag=gems"))
        {
            gems = ES2.Load<int>(Definitions.m_CharacterSavePath + "&tag=gems");
            GameController.instance.hud.uiGems.UpdateGemCount(Gems);
        }
        else
        {
            gems = 0;
            GameController.instance.hud.uiGems.UpdateGemCount(Gems);
        }
    }
}
