/*
 * Keeps the player's range disc collection. It loads a saved list of comma-separated disc records
 * through ES2, or creates one random starter midrange, parses them into kiekot, and builds the
 * selection grid, the in-game bag and the pooled putting discs according to the Range game state.
 * A throw goes from a bag slot in kaytetynKiekonJarjestysnumero, through kiekotBagissa, which maps
 * it to an index in kiekot, to UseDisc, which spawns the 3D disc with wear applied. Changes to
 * wear or flags are written back through UpdateDiscs, and purchases through BuyDisc. Start also
 * fills three shop grids from the manufacturer lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Rangekiekot : MonoBehaviour
{
    /// <summary>
    /// Raised by BuyDisc with the value drawUiOmatKiekot stored in
    /// viimeksiOstetunKiekonJarjestysNumero during the redraw that BuyDisc triggers. It is null
    /// when nobody has subscribed, which BuyDisc checks before raising it.
    /// </summary>
    public delegate void DiscBought(int jarjestysnumero);
    public static event DiscBought OnDiscBought;


    /// <summary>
    /// Its state and putt flag decide which discs go on the grid and into the bag, and which button
    /// input is accepted.
    /// </summary>
    [SerializeField] private Range peli;
    /// <summary>
    /// Supplies the player menu that is faded out when a disc is chosen, and the RangeUudestaan
    /// call used when the bag runs empty.
    /// </summary>
    [SerializeField] private Rangevalikot valikot;

    /// <summary>
    /// Holder whose children are replaced by each UseDisc, apart from the collider and trail
    /// children, and whose uusiKiekko coroutine UseDisc starts.
    /// </summary>
    public Rangekiekko Kiekko;
    /// <summary>
    /// Parent for the instantiated 3D disc model; UseDisc resets its local position, rotation and
    /// scale to identity before every throw.
    /// </summary>
    public Transform kiekkoTransform;
    /// <summary>
    /// The disc model created by the latest UseDisc; its kiekonTiedot flight values receive the
    /// wear penalty.
    /// </summary>
    private Transform kiekkoPrefabTransform;
    private Color kiekonVari;
    private Color kiekonStampVari;
    /// <summary>
    /// Holds one icon per shown disc. In play states the child order matches kiekotBagissa, so a
    /// bag slot also indexes the grid child that drawUiNewThrow destroys.
    /// </summary>
    public UIGrid kiekotUiGrid;
    public UILabel kiekonNimi;
    /// <summary>
    /// Container that UseDisc empties and refills with the selected disc's icon.
    /// </summary>
    public GameObject kiekkovalinta;

    /// <summary>
    /// Saved records as reloaded from ES2 after every save; drawUiOmatKiekot parses this list, not
    /// KiekotTemp.
    /// </summary>
    private List<string> pelaajanKiekot;
    private int i;  //number of the disc to be used, kaytetynKiekonNumero
    private bool kiekkoLoytyi;
    /// <summary>
    /// Record counter used while drawUiOmatKiekot parses. It must be 0 when parsing starts, because
    /// it indexes kiekot while that list is being refilled, and it is reset to 0 afterwards.
    /// </summary>
    private int j;
    /// <summary>
    /// Value passed to OnDiscBought. drawUiOmatKiekot sets it for the disc whose jarjestys equals
    /// the disc count minus one, which is the value BuyDisc gives a new purchase.
    /// </summary>
    private int viimeksiOstetunKiekonJarjestysNumero;

    private float stampScale;


    /// <summary>
    /// One manufacturer's shop entries. Start shuffles the order of the manufacturers but keeps
    /// each manufacturer's own disc order.
    /// </summary>
    [System.Serializable]
    public class Valmistajat
    {
        public string valmistaja;
        public List<kauppakiekotArray> kiekot;
    }

    /// <summary>
    /// Shop entry: a prefab that Start places under the putter, midrange or driver grid according
    /// to its type string. Any other type value is skipped.
    /// </summary>
    [System.Serializable]
    public class kauppakiekotArray
    {
        public GameObject kiekko;
        public string type;
    }

    /// <summary>
    /// Shop catalogue set in the inspector; Start reshuffles its order each time.
    /// </summary>
    public List<Valmistajat> valmistajat;
    public UIGrid putterit;
    public UIPanel putteritUipanel;
    public UIGrid midranget;
    public UIPanel midrangetUipanel;
    public UIGrid driverit;
    public UIPanel driveritUipanel;


    /// <summary>
    /// One owned disc, parsed from a 13-field record. The members follow the record's field order,
    /// and UpdateDiscs writes them back in that same order.
    /// </summary>
    [System.Serializable]
    public class kiekotArray
    {
        /// <summary>
        /// Set to the record's position in the sorted list at parse time. kiekotBagissa stores
        /// these values, so they index kiekot directly.
        /// </summary>
        public int numero;              //jarjestyslistan true numero
        /// <summary>
        /// Flight speed, which DiscInBagToThrow selects by. It is the first field of a record and
        /// is written with two digits, so it leads the sort order.
        /// </summary>
        public int nopeus;
        public string tyyppi;                   //midrange, driver tai putter, mä tarviin ton tietää kun ostan uutta kiekkoa
        public string muovi;                    //alem tieto metalleista ja propelle
        public string nimi;
        public string prefab;
        public int paino;                       //grammat
        /// <summary>
        /// Purchase order. The starter disc gets 0 and BuyDisc gives the count before the purchase,
        /// so the newest disc holds the highest value.
        /// </summary>
        public int jarjestys;                   //jarjestysnumero 
        public string vari;
        public string stamp;
        /// <summary>
        /// wear divided by durability is the fraction shown on the wear slider, and UseDisc uses it
        /// to weaken flight. The starter disc begins at 0 of 5000.
        /// </summary>
        public float wear;
        public float durability;
        /// <summary>
        /// driving and putting mark which discs may enter the bag in driving play and in putting
        /// play respectively.
        /// </summary>
        public bool driving; 
        public bool putting;
    }


    /// <summary>
    /// Physics discs prepared for putting play. Each is a Prefabs/kiekko holder under rangekiekot
    /// with a coloured disc model inside.
    /// </summary>
    public List<GameObject> kiekotPool;
    public Transform rangekiekot;


    [System.Serializable]
    public class KiekonVari
    {
        public string kiekkoVari;
        public string stampVari;
    }

    //the list used for matching strings to disc types
    private List<string> KiekotTemp = new List<string>();

    /// <summary>
    /// Parsed collection, rebuilt from pelaajanKiekot on each drawUiOmatKiekot; its order is the
    /// sorted record order.
    /// </summary>
    public List<kiekotArray> kiekot;
    /// <summary>
    /// Bag for the current play state: indices into kiekot, at most 10, kept in kiekot order. Slot
    /// positions match the grid children.
    /// </summary>
    public List<int> kiekotBagissa;
    /// <summary>
    /// Provides the centred grid icon, whose position useDiscButtonClick turns into a slot.
    /// </summary>
    public UICenterOnChild centeronchild;
    /// <summary>
    /// Current bag slot. It is an index into kiekotBagissa, not into kiekot.
    /// </summary>
    public int kaytetynKiekonJarjestysnumero;



    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static button event from calling a
    /// disabled or destroyed component.
    /// </summary>
    void OnEnable()
    {
        useDiscButton.OnUseDiscButtonClick += useDiscButtonClick;
    }

    /// <summary>
    /// Orders each manufacturer's shop entries with NimenMukaan; the shop grids built in Start
    /// follow whatever list order exists at that moment.
    /// </summary>
    public void SortKiekot()
    {
        foreach (Valmistajat v in valmistajat)
            v.kiekot.Sort(NimenMukaan);        
    }

    /// <summary>
    /// Compares the prefabs' ToString text, which for a Unity object begins with its name, so
    /// entries sort by prefab name.
    /// </summary>
    public static int NimenMukaan(kauppakiekotArray a, kauppakiekotArray b)
    {
        return string.Compare(a.kiekko.ToString(), b.kiekko.ToString());
    }

    void OnDisable()
    {
        useDiscButton.OnUseDiscButtonClick -= useDiscButtonClick;
    }

    /// <summary>
    /// Builds the shop grids, then loads or creates the collection. It ends in drawUiOmatKiekot,
    /// which saves, parses and draws, so kiekot is filled only at the end of Start.
    /// </summary>
    void Start()
    {
        //sekoitetaan kiekot tuoteselostelista
        shuffle(valmistajat);

        foreach (Valmistajat v in valmistajat)
        {
            int f = v.kiekot.Count;

            // Each entry is cloned under the grid for its type, named after its prefab, linked to
            // that grid's scroll panel, given a fixed button offset and stripped of its price
            // label.
            for (int x = 0; x != f; x++)
            {
                GameObject k = v.kiekot[x].kiekko;
                GameObject r;

                // The three branches differ only in the target grid and panel; an unknown type
                // adds nothing.
                switch (v.kiekot[x].type)
                {
                    case "putter":                       

                        r = NGUITools.AddChild(putterit.gameObject, k);
                        r.name = v.kiekot[x].kiekko.name;
                        r.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = putteritUipanel;
                        r.transform.FindChild("nappi").localPosition = new Vector3(5f, -100f, 0f);
                        NGUITools.SetActive(r.transform.FindChild("hinta").gameObject, false);
                        // Tells NGUI that the clone changed parent, so its widgets resolve the new
                        // panel.
                        NGUITools.MarkParentAsChanged(r);

                        break;

                    case "midrange":

                        r = NGUITools.AddChild(midranget.gameObject, k);
                        r.name = v.kiekot[x].kiekko.name;
                        r.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = midrangetUipanel;
                        r.transform.FindChild("nappi").localPosition = new Vector3(5f, -100f, 0f);
                        NGUITools.SetActive(r.transform.FindChild("hinta").gameObject, false);
                        NGUITools.MarkParentAsChanged(r);

                        break;

                    case "driver":

                        r = NGUITools.AddChild(driverit.gameObject, k);
                        r.name = v.kiekot[x].kiekko.name;
                        r.transform.FindChild("nappi").GetComponent<discInfoViewButton>().uipanel = driveritUipanel;
                        r.transform.FindChild("nappi").localPosition = new Vector3(5f, -100f, 0f);
                        NGUITools.SetActive(r.transform.FindChild("hinta").gameObject, false);
                        NGUITools.MarkParentAsChanged(r);

                        break;
                }
                
            }
        }
        // Lays out each grid once, after all clones have been added.
        putterit.Reposition();
        midranget.Reposition();
        driverit.Reposition();

        // An existing save is used as it is; KiekotTemp then refers to the same list object as
        // pelaajanKiekot.
        if (ES2.Exists("rangekiekot"))
        {
            pelaajanKiekot = ES2.LoadList<string>("rangekiekot?encrypt=true&password=kiekot");
            KiekotTemp = pelaajanKiekot;
        }
        else
        {
            // No save exists yet, so one random starter midrange is created.
            KiekotTemp.Clear();

            // Random.Range with int arguments excludes the upper bound, so kiekko is 1 to 8 and
            // vari is 0 to 2: one of eight discs in one of three colour pairs.
            int kiekko = Random.Range(1, 9);
            int vari = Random.Range(0, 3);

            // Disc and stamp colours are six-digit hex strings, the form HexToColor reads.
            List<KiekonVari> kiekonVarit = new List<KiekonVari>();
            kiekonVarit.Add(new KiekonVari());
            kiekonVarit.Add(new KiekonVari());
            kiekonVarit.Add(new KiekonVari());

            kiekonVarit[0].kiekkoVari = "00ff00";
            kiekonVarit[0].stampVari = "ffffff";
            kiekonVarit[1].kiekkoVari = "ffff00";
            kiekonVarit[1].stampVari = "005000";
            kiekonVarit[2].kiekkoVari = "ff9600";
            kiekonVarit[2].stampVari = "ffffff";

            switch (kiekko)
            {
                case 1:
                    // Records follow the 13-field layout: speed, type, plastic, name, prefab,
                    // weight in grams, purchase order, disc colour, stamp colour, wear,
                    // durability, driving, putting. For example, kiekko 3 with vari 1 gives the M3
                    // record with the second colour pair.
                    KiekotTemp.Add("05,midrange,Z,Buzzz,Buzzz_z,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 2:
                    KiekotTemp.Add("05,midrange,Opto,Claymore,Claymore_opto,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 3:
                    KiekotTemp.Add("05,midrange,400,M3,M3_400,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 4:
                    KiekotTemp.Add("04,midrange,C-Line,MD2,MD2_c,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 5:
                    KiekotTemp.Add("05,midrange,Premium,MIDARi,Midari_premium,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 6:
                    KiekotTemp.Add("04,midrange,Champion,Roc Plus,RocPlus_champion,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 7:
                    KiekotTemp.Add("06,midrange,VIP,Warship,Warship_vip,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                case 8:
                    KiekotTemp.Add("05,midrange,Priority,Navigator,Navigator_priority,175,0," + kiekonVarit[vari].kiekkoVari + "," + kiekonVarit[vari].stampVari + ",0,5000,true,true");
                    break;
                default:
                    KiekotTemp.Add("05,midrange,Z,Buzzz,Buzzz_z,175,0,00ff00,ffffff,0,5000,false,true");
                    break;
            }
        }

        // Saves the new or loaded list, parses it and draws the grid for the current state.
        drawUiOmatKiekot();
    }





    /// <summary>
    /// Both key checks require a development build, so in other builds Update does nothing.
    /// </summary>
    void Update()
    {

        // In a development build, holding 0 deletes the saved collection and range progress keys
        // every frame while pressed.
        if (Debug.isDebugBuild && Input.GetKey(KeyCode.Alpha0))
        {
            ES2.Delete("rangekiekot?encrypt=true&password=kiekot");
            ES2.Delete("rangepower");
            ES2.Delete("rangetechnique");
            ES2.Delete("rangeputting");
        }

        // Holding 1 adds one wear per frame and saves it through UpdateDiscs without redrawing the
        // grid.
        if (Debug.isDebugBuild && Input.GetKey(KeyCode.Alpha1))
        {
            kiekot[kaytetynKiekonJarjestysnumero].wear = kiekot[kaytetynKiekonJarjestysnumero].wear + 1;

            UpdateDiscs();
        }

    }

    /// <summary>
    /// Acts only in the play states Peli and Kierros.
    /// </summary>
    private void useDiscButtonClick()
    {
        if (peli.state == Range.State.Peli || peli.state == Range.State.Kierros)
        {
            // The cast applies before the division, so this is integer division of the centred
            // icon's x by the 250-unit spacing: x 500 gives slot 2, and x 499.6 gives 499 / 250 =
            // 1.
            kaytetynKiekonJarjestysnumero = (int)centeronchild.centeredObject.transform.localPosition.x / 250;

            // Fades the player menu to alpha 0 over 0.25 s and deactivates it only when the tween
            // completes; the disc is switched at once below.
            DOTween.To(() => valikot.pelaajavalikko.alpha, x => valikot.pelaajavalikko.alpha = x, 0f, 0.25f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                NGUITools.SetActive(valikot.pelaajavalikko.gameObject, false);
            });

            // The slot maps through kiekotBagissa to the kiekot index that UseDisc expects.
            UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
        }
    }

    /// <summary>
    /// Re-selects the disc at the stored slot without reading the grid; the slot must still lie
    /// inside kiekotBagissa.
    /// </summary>
    public void UsePreviousDisc()
    {
        if (peli.state == Range.State.Peli || peli.state == Range.State.Kierros)
        {
            UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
        }
    }

    /// <summary>
    /// The slot is removed from the bag first and the grid icon at the same slot afterwards, so
    /// later slots shift down by one in both.
    /// </summary>
    public void NewThrow()
    {

        // Checking the count avoids RemoveAt on an empty bag; the stored slot must also be valid.
        if (kiekotBagissa.Count > 0)
        { 
            kiekotBagissa.RemoveAt(kaytetynKiekonJarjestysnumero);     //kun ollaan heitetty niin kiekko poisto kiekot bagista
        }

        // The coroutine checks the count after this removal, so it leaves the icon in place when
        // the bag has just become empty.
        StartCoroutine(drawUiNewThrow());
    }

    /// <summary>
    /// Prepares the next throw from the first slot. On an empty bag it rebuilds the bag from kiekot
    /// and asks the menus to restart the range.
    /// </summary>
    public void DiscToThrow()
    {

        kaytetynKiekonJarjestysnumero = 0;


        if (kiekotBagissa.Count > 0)
        { 
            UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
        }
        else
        {
            // Redrawing first refills kiekotBagissa, holding at least disc 0, before
            // RangeUudestaan runs.
            DrawUiRangeUudestaan();
            valikot.RangeUudestaan();
        }
    }

    /// <summary>
    /// Picks a bag disc for a wanted speed by scanning kiekot in order; nopeus 0 asks for a putter.
    /// Each pass restarts i at 0 and advances it only for discs in the bag, so the number of bag
    /// discs before a match is its slot. Example: target 7 with bag speeds 2, 5, 9 in kiekot order:
    /// 2 and 5 fall outside 7 to 12 and raise i to 2, then 9 matches, giving slot 2.
    /// </summary>
    public void DiscInBagToThrow(int nopeus)
    {

        i = 0;    //reset          

        kiekkoLoytyi = false;

        // Speed 0 asks for a putter: first a bag disc of speed 3 or below, then 5 or below,
        // else slot 0.
        if (nopeus == 0)
        {
            i = 0;
            // Example: bag speeds 4 then 2: 4 exceeds 3 and raises i to 1, then 2 matches, giving
            // slot 1.
            foreach (kiekotArray k in kiekot)
            {

                if (kiekotBagissa.Contains(k.numero))
                {
                    if (k.nopeus <= 3)  //onko putteri nopeus 3 tai alle
                    {
                        kiekkoLoytyi = true;
                        break;
                    }
                    i++;
                }

            }
            if (kiekkoLoytyi)
            {
                Debug.Log("puttikiekko löytyi. kiekko on numero:" + i);
            }
            else
            {
                // Second putter pass: the limit rises to speed 5 or below.
                i = 0;
                foreach (kiekotArray k in kiekot)
                {

                    if (kiekotBagissa.Contains(k.numero))
                    {
                        if (k.nopeus <= 5)  //onko putteri nopeus 5 tai alle
                        {
                            kiekkoLoytyi = true;
                            break;
                        }
                        i++;
                    }

                }
                if (kiekkoLoytyi)
                {
                    Debug.Log("puttikiekko löytyi toisella kerralla. kiekko on numero:" + i);
                }
                else
                {
                    // With no match the fallback is slot 0, so the bag must not be empty when
                    // UseDisc reads it.
                    i = 0;
                    Debug.Log("puttikiekko ei löytynyt. kiekko on numero:" + i);
                }
            }
        }
        else
        {
            foreach (kiekotArray k in kiekot)
            {

                if (kiekotBagissa.Contains(k.numero))
                {
                    // The preferred match is a bag disc whose speed lies from the target up to
                    // target plus 5; target 7 accepts speeds 7 to 12.
                    if (k.nopeus >= nopeus && k.nopeus <= nopeus + 5)  //onko kiekon nopeus +5 verran isompi tai yhtäsuuri tavoitenopeus
                    {
                        kiekkoLoytyi = true;
                        break;
                    }
                    i++;
                }

            }
            if (kiekkoLoytyi)
            {
                Debug.Log("kiekko löytyi. kiekko on numero:" + i);
            }
            else
            {
                // Each later pass loosens the rule in turn: any non-putter, any bag disc,
                // speed at least the target, speed above 6, non-putter again, speed above 1, and
                // finally slot 0.
                i = 0;
                foreach (kiekotArray k in kiekot)
                {

                    if (kiekotBagissa.Contains(k.numero))
                    {
                        if (k.nopeus > 3)  //kelvollisia ovat muut paitsi putteri
                        {
                            kiekkoLoytyi = true;
                            break;
                        }
                        i++;
                    }

                }
                if (kiekkoLoytyi)
                {
                    Debug.Log("kiekko löytyi toisella kerralla. kiekko on numero:" + i);
                }
                else
                {
                    i = 0;
                    foreach (kiekotArray k in kiekot)
                    {

                        if (kiekotBagissa.Contains(k.numero))
                        {
                            kiekkoLoytyi = true;
                            break;
                        }

                    }
                    if (kiekkoLoytyi)
                    {
                        Debug.Log("kiekko löytyi kolmannella kerralla. kiekko on numero:" + i);
                    }
                    else
                    {
                        i = 0;
                        foreach (kiekotArray k in kiekot)
                        {

                            if (kiekotBagissa.Contains(k.numero))
                            {
                                if (k.nopeus >= nopeus)
                                {
                                    kiekkoLoytyi = true;
                                    break;
                                }
                                i++;
                            }

                        }
                        if (kiekkoLoytyi)
                        {
                            Debug.Log("kiekko löytyi neljännellä kerralla. kiekko on numero:" + i);
                        }
                        else
                        {
                            i = 0;
                            foreach (kiekotArray k in kiekot)
                            {

                                if (kiekotBagissa.Contains(k.numero))
                                {
                                    // This pass accepts only discs of speed 7 and up.
                                    if (k.nopeus > 6)
                                    {
                                        kiekkoLoytyi = true;
                                        break;
                                    }
                                    i++;
                                }

                            }
                            if (kiekkoLoytyi)
                            {
                                Debug.Log("kiekko löytyi viidennellä kerralla. kiekko on numero:" + i);
                            }
                            else
                            {
                                i = 0;
                                foreach (kiekotArray k in kiekot)
                                {
                                    if (kiekotBagissa.Contains(k.numero))
                                    {
                                        if (k.nopeus > 3)  //kelvollisia ovat muut paitsi putteri
                                        {
                                            kiekkoLoytyi = true;
                                            break;
                                        }
                                        i++;
                                    }

                                }
                                if (kiekkoLoytyi)
                                {
                                    Debug.Log("kiekko löytyi kuudennella kerralla. kiekko on numero:" + i);
                                }
                                else
                                {
                                    i = 0;
                                    foreach (kiekotArray k in kiekot)
                                    {

                                        if (kiekotBagissa.Contains(k.numero))
                                        {
                                            if (k.nopeus > 1)  //kelvollisia ovat putteri si mutta :D
                                            {
                                                kiekkoLoytyi = true;
                                                break;
                                            }
                                            i++;
                                        }

                                    }
                                    if (kiekkoLoytyi)
                                    {
                                        Debug.Log("kiekko löytyi seitsemännellä kerralla. kiekko on numero:" + i);
                                    }
                                    else
                                    {
                                        // When every pass fails, slot 0 is used.
                                        i = 0;
                                        Debug.Log("kiekko ei löytynyt. kiekko on numero:" + i);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        // i counts only the discs in the bag, which holds them in the collection's order, so it
        // is a bag slot.
        kaytetynKiekonJarjestysnumero = i;

        // UseDisc receives the kiekot index stored in that slot.
        UseDisc(kiekotBagissa[kaytetynKiekonJarjestysnumero]);
    }

    /// <summary>
    /// Shows disc numero, an index into kiekot: the name label, the selection icon and the 3D disc,
    /// with wear weakening the new model's flight values. Prefabs are loaded from Resources by the
    /// record's prefab name, under _valinta for the icon and directly under Prefabs/kiekot for the
    /// model.
    /// </summary>
    private void UseDisc(int numero)
    {

        // The label shows the plastic above the name, on two lines.
        kiekonNimi.text = kiekot[numero].muovi + "\n" + kiekot[numero].nimi;

        // Emptying the container first keeps a single icon shown at a time.
        NGUITools.DestroyChildren(kiekkovalinta.transform);

        GameObject kiekonKuvapainike = (GameObject)Resources.Load("Prefabs/kiekot/_valinta/" + kiekot[numero].prefab);
        GameObject objects = NGUITools.AddChild(kiekkovalinta, kiekonKuvapainike);
        // The icon is drawn at 0.55 of its prefab size.
        objects.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);        
        objects.name = kiekot[numero].nimi;

        // Icon parts are optional: kuva takes the disc colour, while stamp and logo both take the
        // stamp colour.
        if (objects.transform.Find("kuva"))
        {
            objects.transform.Find("kuva").GetComponent<UISprite>().color = HexToColor(kiekot[numero].vari);
        }
        if (objects.transform.Find("stamp"))
        {
            objects.transform.Find("stamp").GetComponent<UISprite>().color = HexToColor(kiekot[numero].stamp);
        }
        if (objects.transform.Find("logo"))
        {
            objects.transform.Find("logo").GetComponent<UISprite>().color = HexToColor(kiekot[numero].stamp);
        }



        // Removes the previous disc model; the named collider and trail children belong to the
        // holder and are kept. Destroy is deferred to the end of the frame, so the old children
        // still exist until then.
        foreach (Transform child in Kiekko.transform)
        {
            if (child.name != "colliders" && child.name != "rangecollider" && child.name != "rollerColliders" && child.name != "trail")
            {
                Destroy(child.gameObject);
            }
        }

        // A fresh copy is instantiated each time, so the wear penalty below is applied once to
        // this instance and never builds up on the prefab.
        GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/" + kiekot[numero].prefab);
        GameObject o = (GameObject)Instantiate(obj);
        o.name = kiekot[numero].nimi;
  
        // Parented to kiekkoTransform and reset, so the model sits at the holder's origin with no
        // rotation and unit scale.
        kiekkoPrefabTransform = o.transform;
        kiekkoPrefabTransform.parent = kiekkoTransform;
        kiekkoPrefabTransform.localPosition = new Vector3(0, 0, 0);
        kiekkoPrefabTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        kiekkoPrefabTransform.localScale = new Vector3(1, 1, 1);



            // Colours go into the _echoRGBA shader vector with alpha fixed at 1; the model must
            // have mesh and mesh/stamp children.
            kiekonVari = HexToColor(kiekot[numero].vari);
            kiekkoPrefabTransform.FindChild("mesh").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonVari.r, kiekonVari.g, kiekonVari.b, 1));

            kiekonStampVari = HexToColor(kiekot[numero].stamp);
            kiekkoPrefabTransform.FindChild("mesh/stamp").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonStampVari.r, kiekonStampVari.g, kiekonStampVari.b, 1));



        // The holder itself is also reset to identity before the throw starts.
        kiekkoTransform.localPosition = new Vector3(0, 0, 0);
        kiekkoTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        kiekkoTransform.localScale = new Vector3(1, 1, 1);

        // wear divided by durability is the worn fraction, capped at 1: turn drops by up to 0.02
        // and fade by up to 1. Example: wear 1250 of 5000 gives 0.25, so turn falls by 0.005 and
        // fade by 0.25. With durability 0 the quotient is infinite or NaN, fails the test and
        // takes the full penalty.
        if (kiekot[numero].wear / kiekot[numero].durability < 1)
        {
            kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discTurnEffect -= ((kiekot[numero].wear / kiekot[numero].durability) * 0.02f);
            kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discFadeEffect -= ((kiekot[numero].wear / kiekot[numero].durability) * 1);
        }
        else
        {
            kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discTurnEffect -= 0.02f;
            kiekkoPrefabTransform.GetComponent<kiekonTiedot>().discFadeEffect -= 1;
        }

        // uusiKiekko starts last, after the model and its flight values are in place.
        StartCoroutine(Kiekko.uusiKiekko());
    }

    public void Wear(int wear)
    {
        // Only the in-memory value changes; UpdateWear saves and redraws. The bag slot maps to
        // the disc's index in kiekot, as in UseDisc.
        kiekot[kiekotBagissa[kaytetynKiekonJarjestysnumero]].wear = kiekot[kiekotBagissa[kaytetynKiekonJarjestysnumero]].wear + wear;
    }

    /// <summary>
    /// Persists, then redraws: UpdateDiscs rebuilds KiekotTemp from kiekot and saves it, and
    /// drawUiOmatKiekot then sorts, saves and reparses it and redraws the grid.
    /// </summary>
    public void UpdateWear()
    {
        UpdateDiscs();
        drawUiOmatKiekot();
    }

    /// <summary>
    /// Only saves the current kiekot values; the grid and the bag are not redrawn here.
    /// </summary>
    public void DrivingPuttingToggle()
    {
        UpdateDiscs();
    }

    /// <summary>
    /// Serializes kiekot back into records in the same 13-field order that drawUiOmatKiekot parses.
    /// bool.ToString writes True or False, which bool.Parse reads back regardless of case.
    /// </summary>
    private void UpdateDiscs()
    {
        
        KiekotTemp.Clear();
        
        foreach (kiekotArray k in kiekot)
        {
            // Speed is padded to two digits, so 5 becomes 05 and string sorting orders speeds 0 to
            // 99 numerically.
            KiekotTemp.Add(k.nopeus.ToString("00") + "," + k.tyyppi + "," + k.muovi + "," + k.nimi + "," + k.prefab + "," + k.paino + "," + k.jarjestys + "," + k.vari + ","
                + k.stamp + "," + k.wear + "," + k.durability + "," + k.driving + "," + k.putting);
        }

        // Sorted and saved, then reloaded so that pelaajanKiekot holds exactly what is stored.
        KiekotTemp.Sort(nopeudenMukaan);

        ES2.Save(KiekotTemp, "rangekiekot?encrypt=true&password=kiekot");
        
        pelaajanKiekot = ES2.LoadList<string>("rangekiekot?encrypt=true&password=kiekot");
    }

    /// <summary>
    /// Appends one record built from the shop's string values. nopeus is stored as given, so it
    /// sorts by speed only when passed with two digits, as UpdateDiscs writes it.
    /// </summary>
    public void BuyDisc(string nopeus, string tyyppi, string muovi, string nimi, string prefab, string paino, string vari, string stamp, string wear, string durability, string driving, string putting)
    {
        // KiekotTemp is pointed at the loaded list, so the new record is added to that list
        // object.
        KiekotTemp = pelaajanKiekot;

        // The purchase order field is the count before adding: with 3 discs owned, the new one
        // gets 3, which later marks it as the newest.
        KiekotTemp.Add(nopeus + "," + tyyppi + "," + muovi + "," + nimi + "," + prefab + "," + paino + "," + KiekotTemp.Count.ToString() + "," + vari + "," + stamp + "," + wear + "," + durability + "," + driving + "," + putting);

        // The redraw sorts, saves and reparses the list, and sets
        // viimeksiOstetunKiekonJarjestysNumero before the event below reads it.
        drawUiOmatKiekot();

        //DiscBought event for Achievements
        if (OnDiscBought != null)
            OnDiscBought(viimeksiOstetunKiekonJarjestysNumero);
    }


    /// <summary>
    /// Destroy takes effect at the end of the frame, so waiting for it keeps Reposition from laying
    /// out the removed icon.
    /// </summary>
    public IEnumerator drawUiNewThrow()
    {
        if (kiekotBagissa.Count > 0)
        {
            Destroy(kiekotUiGrid.transform.GetChild(kaytetynKiekonJarjestysnumero).gameObject);
            yield return new WaitForEndOfFrame();
            kiekotUiGrid.Reposition();
        }
    }

    /// <summary>
    /// Central rebuild: sorts KiekotTemp, saves it, reloads it into pelaajanKiekot, parses every
    /// record into kiekot and then draws by game state. Menu states (Rangevalikko, Tulos) show
    /// every disc with its toggles. Play states (Peli, Kierros) show only discs flagged for the
    /// current mode, at most 10, and fill kiekotBagissa. Other states still parse but draw no
    /// discs.
    /// </summary>
    public void drawUiOmatKiekot()
    {
        kiekot.Clear();

        KiekotTemp.Sort(nopeudenMukaan);
        

        ES2.Save(KiekotTemp, "rangekiekot?encrypt=true&password=kiekot");
        
        pelaajanKiekot = ES2.LoadList<string>("rangekiekot?encrypt=true&password=kiekot");
        // The bag is rebuilt below, so slots from before the redraw no longer apply.
        kiekotBagissa.Clear();



        foreach (string k in pelaajanKiekot)
        {
            // Each record splits on commas into 13 fields, and the loop steps 13 at a time, so one
            // record yields one disc. A comma inside any field would shift every later field.
            string[] splitArray = k.Split(char.Parse(","));

            for (int x = 0; x != splitArray.Length; x += 13)
            {
                kiekot.Add(new kiekotArray());

                // numero is the record's index in the sorted list, taken from j.
                kiekot[j].numero = j;
                kiekot[j].nopeus = int.Parse(splitArray[x + 0]);
                kiekot[j].tyyppi = splitArray[x + 1];
                kiekot[j].muovi = splitArray[x + 2];
                kiekot[j].nimi = splitArray[x + 3];
                kiekot[j].prefab = splitArray[x + 4];
                kiekot[j].paino = int.Parse(splitArray[x + 5]);
                kiekot[j].jarjestys = int.Parse(splitArray[x + 6]);
                kiekot[j].vari = splitArray[x + 7];
                kiekot[j].stamp = splitArray[x + 8];
                kiekot[j].wear = float.Parse(splitArray[x + 9]);
                kiekot[j].durability = float.Parse(splitArray[x + 10]);
                kiekot[j].driving = bool.Parse(splitArray[x + 11]);
                kiekot[j].putting = bool.Parse(splitArray[x + 12]);
            }

            j++;
        }
        // j counts records and is reset so the next parse starts at 0.
        j = 0;


        //clear the main grid used for disc selection
        NGUITools.DestroyChildren(kiekotUiGrid.transform);

        // The list is emptied before refilling; pooled objects already under rangekiekot are not
        // destroyed here.
        kiekotPool.Clear();    //putting


        //feed the data one by one to the uigrid
        foreach (kiekotArray k in kiekot)
        {
            // Menu states list every owned disc and leave the bag empty.
            if (peli.state == Range.State.Rangevalikko || peli.state == Range.State.Tulos)
            {
                GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_range/" + k.prefab);
                GameObject objects = NGUITools.AddChild(kiekotUiGrid.gameObject, obj);
				objects.name = k.prefab;
                objects.transform.FindChild("paino").GetComponent<UILabel>().text = k.paino + " g";

                if (k.jarjestys == kiekot.Count - 1)                                                 //viimeisin osto on numerona tota enemmän (siin kohalta siis) turha if re: viimeisin edes
                {
                    // Stores the disc's 1-based position in the sorted list. Example: with 4 discs
                    // and the newest sorted to index 1, the value is 2.
                    viimeksiOstetunKiekonJarjestysNumero = k.numero + 1;        
                }

                if (objects.transform.Find("kiekko/kuva"))
                {
                    objects.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(k.vari);
                }
                if (objects.transform.Find("kiekko/stamp"))
                {
                    objects.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(k.stamp);
                }
                if (objects.transform.Find("kiekko/logo"))
                {
                    objects.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(k.stamp);
                }
                if (objects.transform.Find("wear"))
                {
                    objects.transform.Find("wear").GetComponent<UISlider>().value = k.wear / k.durability;
                }
                if (objects.transform.Find("driving"))
                {
                    objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().kiekot = this;
                    // Each toggle receives this component and the disc's kiekot index, so it can
                    // address the right record.
                    objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().numero = kiekot[k.numero].numero;
                    
                    if (kiekot[k.numero].driving)
                    {
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = true;
                    }
                    else
                    {
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = false;
                    }
                }
                if (objects.transform.Find("putting"))
                {
                    objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().kiekot = this;
                    objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().numero = kiekot[k.numero].numero;
                    
                    if (kiekot[k.numero].putting)
                    {
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = true;
                    }
                    else
                    {
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = false;
                    }
                }
            }
            else if (peli.state == Range.State.Peli || peli.state == Range.State.Kierros)
            {
                // Putting play: only putting-flagged discs, up to 10, enter the bag, and each also
                // gets an icon and a pooled physics disc.
                if (peli.putt)
                {
                    if (kiekot[k.numero].putting && kiekotBagissa.Count < 10)
                    {
                        kiekotBagissa.Add(kiekot[k.numero].numero);

                        //kiekon kuvakkeet
                        GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_range/" + k.prefab);
                        GameObject objects = NGUITools.AddChild(kiekotUiGrid.gameObject, obj);
						objects.name = k.prefab;
                        objects.transform.FindChild("paino").GetComponent<UILabel>().text = k.paino + " g";

                        if (k.jarjestys == kiekot.Count - 1)                                                 //viimeisin osto on numerona tota enemmän (siin kohalta siis) turha if re: viimeisin edes
                        {
                            // In play states the stored value is the bag count after adding, which
                            // is the newest disc's 1-based bag position.
                            viimeksiOstetunKiekonJarjestysNumero = kiekotBagissa.Count;
                        }
                        

                        if (objects.transform.Find("kiekko/kuva"))
                        {
                            objects.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(k.vari);
                        }
                        if (objects.transform.Find("kiekko/stamp"))
                        {
                            objects.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(k.stamp);
                        }
                        if (objects.transform.Find("kiekko/logo"))
                        {
                            objects.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(k.stamp);
                        }
                        if (objects.transform.Find("wear"))
                        {
                            objects.transform.Find("wear").GetComponent<UISlider>().value = k.wear / k.durability;
                        }
                        if (objects.transform.Find("driving"))
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().kiekot = this;
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().numero = kiekot[k.numero].numero;

                            if (kiekot[k.numero].driving)
                            {
                                objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = true;
                            }
                            else
                            {
                                objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = false;
                            }
                        }
                        if (objects.transform.Find("putting"))
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().kiekot = this;
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().numero = kiekot[k.numero].numero;

                            if (kiekot[k.numero].putting)
                            {
                                objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = true;
                            }
                            else
                            {
                                objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = false;
                            }
                        }

                        //pool kiekot 
                        obj = (GameObject)Resources.Load("Prefabs/kiekko");
                        // Pool entry: a generic Prefabs/kiekko holder under rangekiekot with the
                        // disc model as its child, coloured the same way UseDisc colours its
                        // model.
                        GameObject objects2 = (GameObject)Instantiate(obj);
                        objects2.transform.parent = rangekiekot;

                        obj = (GameObject)Resources.Load("Prefabs/kiekot/" + k.prefab);
                        objects = (GameObject)Instantiate(obj);
                        objects.transform.parent = objects2.transform;

                        kiekonVari = HexToColor(k.vari);
                        objects.transform.FindChild("mesh").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonVari.r, kiekonVari.g, kiekonVari.b, 1));

                        kiekonStampVari = HexToColor(k.stamp);
                        objects.transform.FindChild("mesh/stamp").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonStampVari.r, kiekonStampVari.g, kiekonStampVari.b, 1));

                        kiekotPool.Add(objects2);
                    }
                }
                else
                {
                    // Driving play: driving-flagged discs, up to 10, get icons and bag slots but
                    // no pooled discs.
                    if (kiekot[k.numero].driving && kiekotBagissa.Count < 10)
                    {
                        kiekotBagissa.Add(kiekot[k.numero].numero);

                        //kiekon kuvakkeet
                        GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_range/" + k.prefab);
                        GameObject objects = NGUITools.AddChild(kiekotUiGrid.gameObject, obj);
						objects.name = k.prefab;
                        objects.transform.FindChild("paino").GetComponent<UILabel>().text = k.paino + " g";

                        if (k.jarjestys == kiekot.Count - 1)                                                 //viimeisin osto on numerona tota enemmän (siin kohalta siis) turha if re: viimeisin edes
                        {
                            viimeksiOstetunKiekonJarjestysNumero = kiekotBagissa.Count;
                        }
                        

                        if (objects.transform.Find("kiekko/kuva"))
                        {
                            objects.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(k.vari);
                        }
                        if (objects.transform.Find("kiekko/stamp"))
                        {
                            objects.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(k.stamp);
                        }
                        if (objects.transform.Find("kiekko/logo"))
                        {
                            objects.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(k.stamp);
                        }
                        if (objects.transform.Find("wear"))
                        {
                            objects.transform.Find("wear").GetComponent<UISlider>().value = k.wear / k.durability;
                        }
                        if (objects.transform.Find("driving"))
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().kiekot = this;
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().numero = kiekot[k.numero].numero;

                            if (kiekot[k.numero].driving)
                            {
                                objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = true;
                            }
                            else
                            {
                                objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = false;
                            }
                        }
                        if (objects.transform.Find("putting"))
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().kiekot = this;
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().numero = kiekot[k.numero].numero;

                            if (kiekot[k.numero].putting)
                            {
                                objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = true;
                            }
                            else
                            {
                                objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = false;
                            }
                        }
                    }
                }

            }
        }


        //kauppa
        if (peli.state == Range.State.Rangevalikko)
        {
            // The shop entry is appended after the disc icons, so it sits last in the grid, and it
            // appears only in Rangevalikko.
            GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_ui/kauppa");
            GameObject objects = (GameObject)Instantiate(obj);
            objects.name = "kauppa";

            objects.transform.parent = kiekotUiGrid.transform;
            // Restores unit local scale after reparenting under the grid.
            objects.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (peli.state == Range.State.Peli && kiekotBagissa.Count == 0)
        {
            // Peli with no flagged disc still puts disc 0 in the bag, so a throw has something to
            // use.
            kiekotBagissa.Add(0);
            
            // In putting play disc 0 also gets a pooled physics disc, built as in the loop above.
            if (peli.putt)
            {
                //pool kiekko
                GameObject obj = (GameObject)Resources.Load("Prefabs/kiekko");
                GameObject objects2 = (GameObject)Instantiate(obj);
                objects2.transform.parent = rangekiekot;

                obj = (GameObject)Resources.Load("Prefabs/kiekot/" + kiekot[0].prefab);
                GameObject objects = (GameObject)Instantiate(obj);
                objects.transform.parent = objects2.transform;

                kiekonVari = HexToColor(kiekot[0].vari);
                objects.transform.FindChild("mesh").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonVari.r, kiekonVari.g, kiekonVari.b, 1));

                kiekonStampVari = HexToColor(kiekot[0].stamp);
                objects.transform.FindChild("mesh/stamp").renderer.material.SetVector("_echoRGBA", new Vector4(kiekonStampVari.r, kiekonStampVari.g, kiekonStampVari.b, 1));

                kiekotPool.Add(objects2);
            }
        }


        // Lays out the grid once, after all icons are added.
        kiekotUiGrid.Reposition();
    }

    /// <summary>
    /// Rebuilds the bag and icons from kiekot for the current mode without reloading the save or
    /// creating new pooled discs; DiscToThrow calls it when the bag is empty.
    /// </summary>
    void DrawUiRangeUudestaan()
    {
        kiekotBagissa.Clear();

        NGUITools.DestroyChildren(kiekotUiGrid.transform);

        foreach (kiekotArray k in kiekot)
        {
            if (peli.putt)
            {
                // Same selection rule as the play branch of drawUiOmatKiekot: the flag for the
                // current mode, and at most 10 discs.
                if (kiekot[k.numero].putting && kiekotBagissa.Count < 10)
                {
                    kiekotBagissa.Add(kiekot[k.numero].numero);

                    //kiekon kuvakkeet
                    GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_range/" + k.prefab);
                    GameObject objects = NGUITools.AddChild(kiekotUiGrid.gameObject, obj);
					objects.name = k.prefab;
                    objects.transform.FindChild("paino").GetComponent<UILabel>().text = k.paino + " g";

                    if (k.jarjestys == kiekot.Count - 1)                                                 //viimeisin osto on numerona tota enemmän (siin kohalta siis) turha if re: viimeisin edes
                    {
                        viimeksiOstetunKiekonJarjestysNumero = k.numero + 1;
                    }

                    if (objects.transform.Find("kiekko/kuva"))
                    {
                        objects.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(k.vari);
                    }
                    if (objects.transform.Find("kiekko/stamp"))
                    {
                        objects.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(k.stamp);
                    }
                    if (objects.transform.Find("kiekko/logo"))
                    {
                        objects.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(k.stamp);
                    }
                    if (objects.transform.Find("wear"))
                    {
                        objects.transform.Find("wear").GetComponent<UISlider>().value = k.wear / k.durability;
                    }
                    if (objects.transform.Find("driving"))
                    {
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().kiekot = this;
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().numero = kiekot[k.numero].numero;

                        if (kiekot[k.numero].driving)
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = true;
                        }
                        else
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = false;
                        }
                    }
                    if (objects.transform.Find("putting"))
                    {
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().kiekot = this;
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().numero = kiekot[k.numero].numero;

                        if (kiekot[k.numero].putting)
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = true;
                        }
                        else
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = false;
                        }
                    }
                }
            }
            else
            {
                if (kiekot[k.numero].driving && kiekotBagissa.Count < 10)
                {
                    kiekotBagissa.Add(kiekot[k.numero].numero);

                    //kiekon kuvakkeet
                    GameObject obj = (GameObject)Resources.Load("Prefabs/kiekot/_range/" + k.prefab);
                    GameObject objects = NGUITools.AddChild(kiekotUiGrid.gameObject, obj);
					objects.name = k.prefab;
                    objects.transform.FindChild("paino").GetComponent<UILabel>().text = k.paino + " g";

                    if (k.jarjestys == kiekot.Count - 1)                                                 //viimeisin osto on numerona tota enemmän (siin kohalta siis) turha if re: viimeisin edes
                    {
                        viimeksiOstetunKiekonJarjestysNumero = k.numero + 1;
                    }

                    if (objects.transform.Find("kiekko/kuva"))
                    {
                        objects.transform.Find("kiekko/kuva").GetComponent<UISprite>().color = HexToColor(k.vari);
                    }
                    if (objects.transform.Find("kiekko/stamp"))
                    {
                        objects.transform.Find("kiekko/stamp").GetComponent<UISprite>().color = HexToColor(k.stamp);
                    }
                    if (objects.transform.Find("kiekko/logo"))
                    {
                        objects.transform.Find("kiekko/logo").GetComponent<UISprite>().color = HexToColor(k.stamp);
                    }
                    if (objects.transform.Find("wear"))
                    {
                        objects.transform.Find("wear").GetComponent<UISlider>().value = k.wear / k.durability;
                    }
                    if (objects.transform.Find("driving"))
                    {
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().kiekot = this;
                        objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().numero = kiekot[k.numero].numero;

                        if (kiekot[k.numero].driving)
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = true;
                        }
                        else
                        {
                            objects.transform.Find("driving").GetComponent<RangeUIToggleDriving>().value = false;
                        }
                    }
                    if (objects.transform.Find("putting"))
                    {
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().kiekot = this;
                        objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().numero = kiekot[k.numero].numero;

                        if (kiekot[k.numero].putting)
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = true;
                        }
                        else
                        {
                            objects.transform.Find("putting").GetComponent<RangeUITogglePutting>().value = false;
                        }
                    }

                }
            }
        }

        // An empty selection still leaves disc 0, so the next pick has a slot.
        if (kiekotBagissa.Count == 0)
        {
            kiekotBagissa.Add(0);
        }
        



        // Pooled discs already live under rangekiekot, so the pool is emptied and refilled from
        // its children rather than re-instantiated.
        kiekotPool.Clear();
        foreach (Transform child in rangekiekot)
        {
            kiekotPool.Add(child.gameObject);
        }


        kiekotUiGrid.Reposition();
    }

    /// <summary>
    /// Clears pooled discs after the throws. Putting play keeps them for reuse, inactive at the
    /// world origin with no rotation; other modes destroy them and empty the list.
    /// </summary>
    public void KiekotKateen()
    {
        if (peli.putt)
        {
            foreach (GameObject g in kiekotPool)
            {
                g.gameObject.SetActive(false);

                g.transform.position = new Vector3(0, 0, 0);
                g.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
        else
        {
            foreach (GameObject g in kiekotPool)
            {
                Destroy(g);
            }
            kiekotPool.Clear();
        }
    }

    /// <summary>
    /// Shuffles in place and returns the same list: each step swaps position i with a random
    /// position from i to n - 1. Example with n 3: at i 0 any of the three may come first, at i 1
    /// one of the last two moves up, and at i 2 the last item stays.
    /// </summary>
    public static List<Valmistajat> shuffle(List<Valmistajat> aList)
    {
        System.Random _random = new System.Random();

        Valmistajat valmistaja;

        int n = aList.Count;
        for (int i = 0; i < n; i++)
        {
            // NextDouble returns a random number between 0 and 1.
            int r = i + (int)(_random.NextDouble() * (n - i));
            // Because NextDouble never reaches 1, r is at most n - 1 and the swap stays in range.
            valmistaja = aList[r];
            aList[r] = aList[i];
            aList[i] = valmistaja;
        }
        return aList;
    }

    /// <summary>
    /// Compares whole records with the culture-aware string CompareTo. The two-digit speed field
    /// comes first, so records sort by speed, then by type, plastic, name and later fields.
    /// Example: a record starting 04 sorts before one starting 05.
    /// </summary>
    private static int nopeudenMukaan(string o1, string o2)
    {
        return o1.CompareTo(o2);
    }

    /// <summary>
    /// Reads the first six characters as RRGGBB hex pairs and scales each to 0 to 1; the
    /// three-argument Color sets alpha to 1. Example: 80ff00 gives about 0.502, 1, 0. Fewer than
    /// six characters make Substring throw, and non-hex digits make byte.Parse throw.
    /// </summary>
    Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        float _r = r / 255f;
        float _g = g / 255f;
        float _b = b / 255f;
        return new Color(_r, _g, _b);
    }
}
