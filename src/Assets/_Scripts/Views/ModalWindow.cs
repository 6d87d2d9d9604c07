/*
 * A weapon-picker panel for one hardpoint, either center or side. Awake wires the Next, Prev and
 * content buttons to setWeapon, and Start builds a weapon table without "Turret" along with each
 * hardpoint's starting index from saved memory. Each click moves the edited hardpoint's index by
 * the clicked PlusMinus's direction, wrapping at both ends, and shows that weapon through
 * reflectContent. The weapon is mounted only if the remaining points, plus the cost of the weapon
 * being replaced, cover it; side hardpoints cost double. An accepted pick saves memory and
 * refreshes the loadout panels, while a refused one tints the panel red and shows the resulting
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ModalWindow : MonoBehaviour{

    /// <summary>
    /// Rich-text color tags that valueFormat and effectFormat wrap around every number they print.
    /// </summary>
    private string colorOpen = "<color=#27BAB8FF>";
    private string colorClose = "</color>";

    public delegate void ItemClick();
    public ItemClick onItemClick;

    Transform content;
    Image weaponIcon;
    Image mountInd;
    public Image bg;

    Text weaponName;
    Text points;
    Text weaponStats;
    public Text headline;

    Button close;
    /// <summary>
    /// Weapon table keyed by name, with "Turret" removed; WeaponNames is the index-to-name array
    /// built from it, and setWeapon steps through it.
    /// </summary>
    Dictionary<string, WeaponBallance> D;
    string[] WeaponNames;

    public Button weaponPulse;
    public Button weaponLaser;

    Button nextWeapon;
    Button prevWeapon;


    int currentWeapon;
    /// <summary>
    /// Displayed index per hardpoint. It is kept even when a pick is refused, so the next step
    /// continues from the shown weapon rather than the mounted one.
    /// </summary>
    int currentCenterWeapon;
    int currentSideWeapon;


    /// <summary>
    /// Names without a case keep the previous sprite, but the name text is still updated.
    /// </summary>
    string currentToDisplay{
        set{
            switch (value) {
                case "Pulse":
                    weaponIcon.sprite = GameGraphics.PROXY_PULSE; 
                    break;

                case "Laser":
                    weaponIcon.sprite = GameGraphics.PROXY_LASER;
                    break;

                case "Arc":
                    weaponIcon.sprite = GameGraphics.PROXY_ARC; 
                    break;

                case "Beam":
                    weaponIcon.sprite = GameGraphics.PROXY_BEAM; 
                    break;
            }
            weaponName.text = value;
        }
    }
        
    void Awake () {

        bg = transform.Find ("BG").GetComponent<Image> ();
        content = transform.Find ("Content");

        weaponIcon = content.Find ("WeaponIcon").GetComponent<Image> ();
        points = content.Find ("WeaponCost").GetComponent<Text> ();

        headline = transform.Find ("Headline").GetComponent<Text> ();

        weaponName   = content.Find ("WeaponName").GetComponent<Text> ();
        weaponStats  = content.Find ("WeaponStats").GetComponent<Text> ();

        nextWeapon = transform.Find ("NextWeapon").gameObject.GetComponent<Button> ();
        prevWeapon = transform.Find ("PrevWeapon").gameObject.GetComponent<Button> ();


        close = transform.Find ("Done").gameObject.GetComponent<Button> ();
        close.onClick.AddListener (closeWindow);

        // setWeapon reads a PlusMinus direction from the selected object, so each of these three
        // buttons is expected to carry a PlusMinus component.
        nextWeapon.onClick.AddListener (setWeapon);
        prevWeapon.onClick.AddListener (setWeapon);

        Trace.trace (content, content.GetComponent<Button>());
        content.GetComponent<Button> ().onClick.AddListener (setWeapon);
    }

    void OnEnable(){
        // Restores the orange "MOUNT" label on Done, undoing the red points readout a refused pick
        // left behind.
        close.transform.GetChild (0).GetComponent<Image> ().color = GameGraphics.COLOR_UI_ORANGE;
        close.transform.GetChild (1).GetComponent<Text> ().text = "MOUNT";
    }

    void Start(){

        D = ShipLoadout.cloneWeaponsList ();
        D.Remove ("Turret");

        // The indices are looked up in D after "Turret" is removed, so they line up with
        // WeaponNames.
        WeaponNames = ShipLoadout.getWeaponNamesArray (D);

        currentCenterWeapon = ShipLoadout.indexOf (D, Memory.GAME_MEMORY.centerWeapon);
        currentSideWeapon = ShipLoadout.indexOf (D, Memory.GAME_MEMORY.sideWeapon);
    }

    void closeWindow(){
        gameObject.SetActive (false);
        GameSound.Install.Play ();
    }
        
    void setWeapon(){

        string newToSet, oldToRemove;
        // Side hardpoints cost twice the weapon points, matching the doubled cost that
        // reflectContent displays.
        int multiplier = HardpointUI.OPERATING_HARDPOINT.isCenter ? 1 : 2;
            
        oldToRemove = HardpointUI.OPERATING_HARDPOINT.isCenter ? Memory.GAME_MEMORY.centerWeapon : Memory.GAME_MEMORY.sideWeapon;

        currentWeapon = HardpointUI.OPERATING_HARDPOINT.isCenter ? currentCenterWeapon : currentSideWeapon;

        currentWeapon += EventSystem.current.currentSelectedGameObject.GetComponent<PlusMinus> ().direction;

        // Wraps by one step only: with 4 weapons, 0 - 1 = -1 becomes 3, and 3 + 1 = 4 becomes 0.
        if(currentWeapon < 0){
            currentWeapon = D.Count - 1;
        }

        if(currentWeapon >= D.Count){
            currentWeapon = 0;
        }

        newToSet = WeaponNames [currentWeapon];
        reflectContent(newToSet);

        // Adds back the cost of the weapon mounted now, as if it were removed. Example: 5 left,
        // old side weapon 3×2 gives 11; a new weapon costing 4×2 = 8 is allowed and leaves 3.
        int pointsLeft = GameGraphics.LOADOUT_MISC.pointsLeft + D [oldToRemove].weaponPoints * multiplier;
        bool isAllowedToSet = pointsLeft >= (D [newToSet].weaponPoints * multiplier);

        // Memory changes only on an allowed pick, but the index always follows the shown weapon.
        if(HardpointUI.OPERATING_HARDPOINT.isCenter){
            if(isAllowedToSet){
                Memory.GAME_MEMORY.centerWeapon = newToSet;
            }

            currentCenterWeapon = currentWeapon;
        }else{
            if(isAllowedToSet){
                Memory.GAME_MEMORY.sideWeapon = newToSet;
            }

            currentSideWeapon = currentWeapon;
        }


        if (!isAllowedToSet) {

            bg.color = GameGraphics.COLOR_UI_RED;
            headline.color = GameGraphics.COLOR_UI_RED;
            close.transform.GetChild (0).GetComponent<Image> ().color = GameGraphics.COLOR_UI_RED;
            // Shows the balance after the pick, which is negative when refused, e.g. 11 - 12 = -1.
            close.transform.GetChild (1).GetComponent<Text> ().text = "Points: " + (pointsLeft - D [newToSet].weaponPoints * multiplier);

            GameSound.Cancel.Play ();

        } else {

            bg.color = GameGraphics.COLOR_UI_VIVIDBLUE;
            headline.color = GameGraphics.COLOR_UI_VIVIDBLUE;
            close.transform.GetChild (0).GetComponent<Image> ().color = GameGraphics.COLOR_UI_ORANGE;
            close.transform.GetChild (1).GetComponent<Text> ().text = "MOUNT";

            GameSound.ClickShort.Play ();

            // These run after memory is updated, so the panels and ship read the new weapon.
            GameGraphics.LOADOUT_MISC.reflectWeapons ();
            GameGraphics.LOADOUT_MISC.reflectArmor ();
            GameGraphics.LOADOUT_MISC.reflectFireRate ();

            GameGraphics.LOADOUT_MISC.heroShipComponent.setLoadout (true);

            Memory.GAME_MEMORY.saveData ();
        }
    }

    public void reflectContent(string _weaponType){

        // Stats come from a fresh copy with enhance applied. The bonus in parentheses is the
        // difference from the ShipLoadout.WEAPONS entry.
        var D = ShipLoadout.cloneWeaponsList ();

        var _wpn = D [_weaponType];
        var center = HardpointUI.OPERATING_HARDPOINT.isCenter;

        _wpn.enhance ();

        float ffMod = Memory.GAME_MEMORY.fireFrqMod;

        // Shots per second. Example: an enhanced fireFrq of 0.25 against a base of 0.5 gives 4 - 2
        // = 2, shown as "(+2.00)".
        float DPS = 1f/_wpn.fireFrq;
        float FFcap = DPS - (1f/ShipLoadout.WEAPONS[_weaponType].fireFrq);
        // Positive when the enhanced Beam setup time is shorter than the base.
        float beamEffect = ShipLoadout.WEAPONS["Beam"].setupTime - _wpn.setupTime;

        string s =  string.Empty;
        string rateOfFireCapString = string.Empty;
        string patternsCapString = string.Empty;

        if (_wpn.frqCapReached)
        {
            Trace.trace(_weaponType);
            rateOfFireCapString = " Cap";
        }

        if (_wpn.patternCapReached)
        {
            Trace.trace(_weaponType);
            patternsCapString = " Cap";
        }

        Trace.trace(DPS, 1f/ShipLoadout.WEAPONS[_weaponType].fireFrq);

        if (_wpn.weaponType != "Beam") {
            
            s = "DPS : " + valueFormat(DPS) + effectFormat(FFcap, FFcap, "+", string.Empty, rateOfFireCapString) +
            "\nSpeed : " + valueFormat (_wpn.speed) + effectFormat (ffMod, ffMod, "+", string.Empty);
            
            // Only weapons with repeat above zero show cooling and projectile lines.
            if (_wpn.repeat > 0) {
                s += "\nCooling : " + valueFormat (_wpn.repeatPatternDelay, " sec") + effectFormat (ffMod, ffMod, "-", string.Empty, " sec" + patternsCapString) +
                "\nProjectiles : " + valueFormat (_wpn.repeat);
            } else {
                s += "\nCooling : N/A";
            }
        } else {
            
            // Here ffMod, not beamEffect, picks the sign: "-" when ffMod is positive, otherwise
            // "+".
            s = "Init : " + valueFormat(_wpn.setupTime, " sec") + effectFormat (beamEffect, ffMod, "-", "+", " sec") +
                "\nDuration : " + valueFormat(_wpn.muteTime, " sec") +
                "\nCooling: " + valueFormat(_wpn.fireFrq, " sec");
        }
            
        s += "\n" + colorOpen + _wpn.specialEffect + colorClose;

        currentToDisplay = _weaponType;
        // Doubled for side hardpoints, the same as setWeapon's multiplier.
        points.text = center ? _wpn.weaponPoints.ToString () : (_wpn.weaponPoints * 2).ToString ();

        weaponStats.text = s;
        headline.text = center ? "Center Weapon" : "Side Weapons";
    }

    /// <summary>
    /// Two decimals, so 2 prints as "2.00".
    /// </summary>
    string valueFormat(float value, string unit = ""){
        return colorOpen + value.ToString("0.00") + unit + colorClose;
    }

    /// <summary>
    /// compare picks mod1 when positive, otherwise mod2. A value of zero prints nothing; value 0.5
    /// with "+" prints " (+0.50)".
    /// </summary>
    string effectFormat(float value, float compare, string mod1, string mod2, string unit = ""){
        
        string op = compare > 0
            ?   mod1
            :   mod2;

        string s = value == 0 
            ?   string.Empty 
            :   colorOpen + " (" + op + value.ToString ("0.00") + unit + ")" + colorClose;

        return s;
    }
}
