/*
 * Drives an avatar dresser in which one component class serves every button. Its id picks the
 * button's role (category tab, clothing item or hair colour swatch), and its gender picks the
 * Male_ or Female_ variant. Avatar parts are children of the Grp_Skin, Grp_Hair, Grp_Short and
 * Grp_T-Shirt groups under Ninos/Grp_Nino. The part shown in each group is named by a string kept
 * in DataManager's character configuration, such as "Female_32". Start rebuilds the avatar and the
 * menu highlights from those strings, Clicked rewrites them as items are picked, and
 * Update_and_Back renders a 256-pixel image of the avatar, saves and loads the main menu level.
 * The Short_Feet flag on DataManager carries the foot shape chosen with the shorts, so that a
 * later skin change can apply it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character_Customization : MonoBehaviour {
    /// <summary>
    /// Clicked dispatches on this value: 1 to 4 open a category menu, 11 to 14 are skins, 21 to 23
    /// hairs, 31 to 33 shorts, 41 to 43 shirts, and -1 is a hair colour swatch. For item buttons
    /// the same number is appended to "Male_" or "Female_" to name the model child, and Start
    /// compares it with the number parsed from the saved name.
    /// </summary>
    [Tooltip("0: Skin, 1: Hair, 2: Short, 3: T-Shirt.")]
    public int id;

    /// <summary>
    /// Chooses the Male_ or Female_ name prefix in Clicked, and which gender's hair and colour
    /// panels Clicked and Back switch; any value other than 0 takes the female path.
    /// </summary>
    [Tooltip("0: Male, 1: Female.")]
    public int gender;

    /// <summary>
    /// Each category panel holds one entry per item. The entry's own Image is the highlight
    /// background, and its first child is the button carrying this component, whose id Start
    /// matches against the saved item number.
    /// </summary>
    [Header("Main Panel")]
    [Tooltip("The panel called  Skin_Customization_panel.")]
    public GameObject Male_Skin_Customization_Panel;

    [Tooltip("The panel called  Skin_Customization_panel.")]
    public GameObject Female_Skin_Customization_Panel;

    [Tooltip("The panel called  Hair_Customization_panel.")]
    public GameObject Male_Hair_Customization_Panel;

    [Tooltip("The panel called  Hair_Customization_panel.")]
    public GameObject Female_Hair_Customization_Panel;

    [Tooltip("The panel called  Short_Customization_panel.")]
    public GameObject Male_Short_Customization_Panel;

    [Tooltip("The panel called  Short_Customization_panel.")]
    public GameObject Female_Short_Customization_Panel;

    [Tooltip("The panel called  TShirt_Customization_panel.")]
    public GameObject Male_TShirt_Customization_Panel;

    [Tooltip("The panel called  TShirt_Customization_panel.")]
    public GameObject Female_TShirt_Customization_Panel;

    /// <summary>
    /// Colour sub-panels follow the same layout, except that the first child of each entry is a
    /// swatch. Its Image colour is both the colour applied to the hair and the value Start matches
    /// against the saved hair colour.
    /// </summary>
    [Tooltip("The subPanel called Hair_Color.")]
    public GameObject Male_Hair_Color_Customization_Panel;

    [Tooltip("The subPanel called Hair_Color.")]
    public GameObject Female_Hair_Color_Customization_Panel;

    /// <summary>
    /// Background tint for the chosen entry or tab; Start and Clicked paint it on the parent Image
    /// of the chosen button.
    /// </summary>
    [Tooltip("The Selected Color.")]
    public Color32 Selected_Color = new Color32(0, 0, 0, 255);
    /// <summary>
    /// Tint that every entry in a panel is reset to before the new choice is painted with
    /// Selected_Color, so that only one entry per panel stays highlighted.
    /// </summary>
    [Tooltip("The Selected Color.")]
    public Color32 Normal_Color = new Color32(255, 255, 255, 255);

    // Use this for initialization
    void Start() {
        // ID SKIN
        GameObject pr_skin = GameObject.Find("Ninos/Grp_Nino/Grp_Skin");
        // Unity runs Start once for each instance when it is first enabled, and the menu buttons
        // carry this component, so this restore repeats per button. Repeating it gives the same
        // result, because the saved element is just hidden and shown again.
        for (int i = 0; i < pr_skin.transform.childCount; i++) {
            // The first active child stands for the skin now shown; it is hidden and the saved one
            // shown instead. If no child is active, nothing is restored or highlighted.
            if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                pr_skin.transform.GetChild(i).gameObject.SetActive(false);
                // FindChild uses the saved string as a child name, so gpr_skin_element must name
                // an existing child such as "Male_12"; if no such child exists, reading gameObject
                // from the null result throws.
                pr_skin.transform.FindChild(DataManager.instance.character_configuration.gpr_skin_element).gameObject.SetActive(true);

                // Contains is case-sensitive, so a name like "Female_12" does not match "Male_"
                // and goes to the female branch.
                if (DataManager.instance.character_configuration.gpr_skin_element.Contains("Male_")) {
                    // Stripping the prefix leaves the item number, so "Male_12" becomes 12, the id
                    // of the skin button that chose it. Any other text after the prefix makes
                    // int.Parse throw.
                    int skin_id = int.Parse(DataManager.instance.character_configuration.gpr_skin_element.Replace("Male_", string.Empty));

                    // Scans the entries for the button whose id equals that number and paints only
                    // that entry's background; the break stops at the first match.
                    for (int k = 0; k < Male_Skin_Customization_Panel.transform.childCount; k++) {
                        if (Male_Skin_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == skin_id) {
                            Male_Skin_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                } else if (DataManager.instance.character_configuration.gpr_skin_element.Contains("Female_")) {
                    int skin_id = int.Parse(DataManager.instance.character_configuration.gpr_skin_element.Replace("Female_", string.Empty));
                    
                    for (int k = 0; k < Female_Skin_Customization_Panel.transform.childCount; k++) {
                        if (Female_Skin_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == skin_id) {
                            Female_Skin_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                }
                // Only the first active child is swapped; this break leaves the outer loop so the
                // restored element is not handled again.
                break;
            }
        }


        //ID HAIR
        GameObject pr_hair = GameObject.Find("Ninos/Grp_Nino/Grp_Hair");
        // Hair follows the skin pattern, with the extra steps of tinting the restored model and
        // highlighting its colour swatch.
        for (int i = 0; i < pr_hair.transform.childCount; i++) {
            if (pr_hair.transform.GetChild(i).gameObject.activeSelf) {
                pr_hair.transform.GetChild(i).gameObject.SetActive(false);
                // pr_hair is reused to hold the saved hair model itself, so from here it no longer
                // refers to the group; the break at the end of this block ends the loop before its
                // condition reads the variable again.
                pr_hair = pr_hair.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject;
                // Each saved colour channel is cast to byte to build a Color32, which serves both
                // as the hair tint and as the key for finding the matching swatch.
                Color32 color = new Color32((byte)DataManager.instance.character_configuration.hair_color.r, (byte)DataManager.instance.character_configuration.hair_color.g, (byte)DataManager.instance.character_configuration.hair_color.b, (byte)DataManager.instance.character_configuration.hair_color.a);
                pr_hair.SetActive(true);
                // Reading material on a renderer gives that renderer its own material instance, so
                // the tint affects only this hair model.
                pr_hair.GetComponent<SkinnedMeshRenderer>().material.color = color;
                
                if (DataManager.instance.character_configuration.gpr_hair_element.Contains("Male_")) {
                    int hair_id = int.Parse(DataManager.instance.character_configuration.gpr_hair_element.Replace("Male_", string.Empty));

                    for (int k = 0; k < Male_Hair_Customization_Panel.transform.childCount; k++) {
                        if (Male_Hair_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == hair_id) {
                            Male_Hair_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }

                    // A swatch matches when its Image colour compares equal to the saved colour
                    // converted from byte channels, which is the form the -1 case of Clicked
                    // stores; if none matches, no swatch is highlighted.
                    for (int k = 0; k < Male_Hair_Color_Customization_Panel.transform.childCount; k++) {
                        if (Male_Hair_Color_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Image>().color == color) {
                            Male_Hair_Color_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                } else if (DataManager.instance.character_configuration.gpr_hair_element.Contains("Female_")) {
                    int hair_id = int.Parse(DataManager.instance.character_configuration.gpr_hair_element.Replace("Female_", string.Empty));

                    for (int k = 0; k < Female_Hair_Customization_Panel.transform.childCount; k++) {
                        if (Female_Hair_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == hair_id) {
                            Female_Hair_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }

                    for (int k = 0; k < Female_Hair_Color_Customization_Panel.transform.childCount; k++) {
                        if (Female_Hair_Color_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Image>().color == color) {
                            Female_Hair_Color_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                }
                break;
            }
        }


        //ID SHORT
        GameObject pr_short = GameObject.Find("Ninos/Grp_Nino/Grp_Short");
        // Shorts repeat the skin restore; Start does not change the feet, which only Clicked sets.
        for (int i = 0; i < pr_short.transform.childCount; i++) {
            if (pr_short.transform.GetChild(i).gameObject.activeSelf) {
                pr_short.transform.GetChild(i).gameObject.SetActive(false);
                pr_short.transform.FindChild(DataManager.instance.character_configuration.gpr_short_element).gameObject.SetActive(true);
                if (DataManager.instance.character_configuration.gpr_short_element.Contains("Male_")) {
                    int short_id = int.Parse(DataManager.instance.character_configuration.gpr_short_element.Replace("Male_", string.Empty));

                    for (int k = 0; k < Male_Short_Customization_Panel.transform.childCount; k++) {
                        if (Male_Short_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == short_id) {
                            Male_Short_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                } else if (DataManager.instance.character_configuration.gpr_short_element.Contains("Female_")) {
                    int short_id = int.Parse(DataManager.instance.character_configuration.gpr_short_element.Replace("Female_", string.Empty));

                    for (int k = 0; k < Female_Short_Customization_Panel.transform.childCount; k++) {
                        if (Female_Short_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == short_id) {
                            Female_Short_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                }
                break;
            }
        }


        //ID T-SHIRT
        GameObject pr_tshirt = GameObject.Find("Ninos/Grp_Nino/Grp_T-Shirt");
        // Shirt restore, same pattern as skin and shorts.
        for (int i = 0; i < pr_tshirt.transform.childCount; i++) {
            if (pr_tshirt.transform.GetChild(i).gameObject.activeSelf) {
                pr_tshirt.transform.GetChild(i).gameObject.SetActive(false);
                pr_tshirt.transform.FindChild(DataManager.instance.character_configuration.gpr_tshirt_element).gameObject.SetActive(true);
                if (DataManager.instance.character_configuration.gpr_tshirt_element.Contains("Male_")) {
                    int shirt_id = int.Parse(DataManager.instance.character_configuration.gpr_tshirt_element.Replace("Male_", string.Empty));

                    for (int k = 0; k < Male_TShirt_Customization_Panel.transform.childCount; k++) {
                        if (Male_TShirt_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == shirt_id) {
                            Male_TShirt_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                } else if (DataManager.instance.character_configuration.gpr_tshirt_element.Contains("Female_")) {
                    int shirt_id = int.Parse(DataManager.instance.character_configuration.gpr_tshirt_element.Replace("Female_", string.Empty));

                    for (int k = 0; k < Female_TShirt_Customization_Panel.transform.childCount; k++) {
                        if (Female_TShirt_Customization_Panel.transform.GetChild(k).transform.GetChild(0).GetComponent<Character_Customization>().id == shirt_id) {
                            Female_TShirt_Customization_Panel.transform.GetChild(k).GetComponent<Image>().color = Selected_Color;
                            break;
                        }
                    }
                }
                break;
            }
        }

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Handles a press on any button carrying this component; the id chooses the action, and ids
    /// not listed, 0 among them, do nothing.
    /// </summary>
    public void Clicked() {
        switch (id) {
            // Ids 1 to 4 are the category tabs. Each clears every tab background under Canvas/Main
            // Customization Panel, highlights its own, and turns on the male and female panels for
            // its category while turning off all others, including both hair colour sub-panels.
            case 1:
                GameObject main = GameObject.Find("Canvas/Main Customization Panel");
                for (int i = 0; i < main.transform.childCount; i++) {
                    main.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }
                // The tab's button sits on a child of the tab, so the parent's Image is the tab
                // background that gets highlighted.
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                Male_Skin_Customization_Panel.SetActive(true);
                Female_Skin_Customization_Panel.SetActive(true);
                Male_Hair_Customization_Panel.SetActive(false);
                Female_Hair_Customization_Panel.SetActive(false);
                Male_Short_Customization_Panel.SetActive(false);
                Female_Short_Customization_Panel.SetActive(false);
                Male_TShirt_Customization_Panel.SetActive(false);
                Female_TShirt_Customization_Panel.SetActive(false);
                Male_Hair_Color_Customization_Panel.SetActive(false);
                Female_Hair_Color_Customization_Panel.SetActive(false);
                break;
            // Hair tab: same steps as the skin tab, showing the two hair item panels.
            case 2:
                GameObject main_1 = GameObject.Find("Canvas/Main Customization Panel");
                for (int i = 0; i < main_1.transform.childCount; i++) {
                    main_1.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                Male_Skin_Customization_Panel.SetActive(false);
                Female_Skin_Customization_Panel.SetActive(false);
                Male_Hair_Customization_Panel.SetActive(true);
                Female_Hair_Customization_Panel.SetActive(true);
                Male_Short_Customization_Panel.SetActive(false);
                Female_Short_Customization_Panel.SetActive(false);
                Male_TShirt_Customization_Panel.SetActive(false);
                Female_TShirt_Customization_Panel.SetActive(false);
                Male_Hair_Color_Customization_Panel.SetActive(false);
                Female_Hair_Color_Customization_Panel.SetActive(false);
                break;
            // Shorts tab: same steps, showing the two shorts panels.
            case 3:
                GameObject main_2 = GameObject.Find("Canvas/Main Customization Panel");
                for (int i = 0; i < main_2.transform.childCount; i++) {
                    main_2.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                Male_Skin_Customization_Panel.SetActive(false);
                Female_Skin_Customization_Panel.SetActive(false);
                Male_Hair_Customization_Panel.SetActive(false);
                Female_Hair_Customization_Panel.SetActive(false);
                Male_Short_Customization_Panel.SetActive(true);
                Female_Short_Customization_Panel.SetActive(true);
                Male_TShirt_Customization_Panel.SetActive(false);
                Female_TShirt_Customization_Panel.SetActive(false);
                Male_Hair_Color_Customization_Panel.SetActive(false);
                Female_Hair_Color_Customization_Panel.SetActive(false);
                break;
            // Shirt tab: same steps, showing the two shirt panels.
            case 4:
                GameObject main_3 = GameObject.Find("Canvas/Main Customization Panel");
                for (int i = 0; i < main_3.transform.childCount; i++) {
                    main_3.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                Male_Skin_Customization_Panel.SetActive(false);
                Female_Skin_Customization_Panel.SetActive(false);
                Male_Hair_Customization_Panel.SetActive(false);
                Female_Hair_Customization_Panel.SetActive(false);
                Male_Short_Customization_Panel.SetActive(false);
                Female_Short_Customization_Panel.SetActive(false);
                Male_TShirt_Customization_Panel.SetActive(true);
                Female_TShirt_Customization_Panel.SetActive(true);
                Male_Hair_Color_Customization_Panel.SetActive(false);
                Female_Hair_Color_Customization_Panel.SetActive(false);
                break;
            // Skin items 11 to 14. The old skin is hidden by its saved name before that name is
            // overwritten, because afterwards the old model could no longer be found. For example,
            // a male button with id 12 hides the current skin, then shows and saves "Male_12".
            case 11:
            case 12:
            case 13:
            case 14:
                GameObject pr_skin = GameObject.Find("Ninos/Grp_Nino/Grp_Skin");

                if (gender == 0) {
                    pr_skin.transform.FindChild(DataManager.instance.character_configuration.gpr_skin_element).gameObject.SetActive(false);
                    pr_skin.transform.FindChild("Male_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_skin_element = "Male_" + id;
                } else {
                    pr_skin.transform.FindChild(DataManager.instance.character_configuration.gpr_skin_element).gameObject.SetActive(false);
                    pr_skin.transform.FindChild("Female_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_skin_element = "Female_" + id;
                }

                // Both skin panels are cleared using the male panel's child count, so the female
                // panel must have at least as many entries.
                for (int i = 0; i < Male_Skin_Customization_Panel.transform.childCount; i++) {
                    Male_Skin_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    Female_Skin_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }

                // Each skin model has its own long and short foot children, so the shape last
                // chosen through Active_Short_Feet is applied again to the new skin. The first
                // active child under Grp_Skin is taken to be that skin.
                if (DataManager.instance.Short_Feet) {
                    for (int i = 0; i < pr_skin.transform.childCount; i++) {
                        if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                            GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                            for (int j = 0; j < aux.transform.childCount; j++) {
                                // Only children named for long feet (Pie_Largo_Izq, Pie_Largo_Der)
                                // and short feet (Pie_Corto_Izq, Pie_Corto_Der) are switched; the
                                // skin's other children keep their state.
                                if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                    aux.transform.GetChild(j).gameObject.SetActive(false);
                                } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                    aux.transform.GetChild(j).gameObject.SetActive(true);
                                }
                            }
                            break;
                        }
                    }
                } else {
                    for (int i = 0; i < pr_skin.transform.childCount; i++) {
                        if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                            GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                            for (int j = 0; j < aux.transform.childCount; j++) {
                                if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                    aux.transform.GetChild(j).gameObject.SetActive(true);
                                } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                    aux.transform.GetChild(j).gameObject.SetActive(false);
                                }
                            }
                            break;
                        }
                    }
                }

                // Highlighting comes after the panels are cleared, so the pressed entry ends up as
                // the only selected one.
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                break;
            // Hair items 21 to 23 swap the model as skin does, then move to that gender's colour
            // sub-panel. For gender 0, the male list is hidden and the male colour panel shown,
            // while the female list is shown and the female colour panel hidden; other genders get
            // the mirror of this.
            case 21:
            case 22:
            case 23:
                GameObject pr_hair = GameObject.Find("Ninos/Grp_Nino/Grp_Hair");
                if (gender == 0) {
                    pr_hair.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject.SetActive(false);
                    pr_hair.transform.FindChild("Male_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_hair_element = "Male_" + id;
                    Male_Hair_Customization_Panel.SetActive(false);
                    Male_Hair_Color_Customization_Panel.SetActive(true);
                    Female_Hair_Customization_Panel.SetActive(true);
                    Female_Hair_Color_Customization_Panel.SetActive(false);
                } else {
                    pr_hair.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject.SetActive(false);
                    pr_hair.transform.FindChild("Female_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_hair_element = "Female_" + id;
                    Male_Hair_Customization_Panel.SetActive(true);
                    Male_Hair_Color_Customization_Panel.SetActive(false);
                    Female_Hair_Customization_Panel.SetActive(false);
                    Female_Hair_Color_Customization_Panel.SetActive(true);
                }

                // Highlights are cleared although the pressed list was just hidden; inactive
                // objects keep their component colours, which show again when Back reopens the
                // list.
                for (int i = 0; i < Male_Hair_Customization_Panel.transform.childCount; i++) {
                    Male_Hair_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    Female_Hair_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }

                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                // The newly shown hair model has its own material, so the saved colour is applied
                // again; otherwise it would keep whatever colour its material already had.
                pr_hair = pr_hair.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject;
                pr_hair.GetComponent<SkinnedMeshRenderer>().material.color = new Color32((byte)DataManager.instance.character_configuration.hair_color.r, (byte)DataManager.instance.character_configuration.hair_color.g, (byte)DataManager.instance.character_configuration.hair_color.b, (byte)DataManager.instance.character_configuration.hair_color.a);
                break;
            // Shorts 31 to 33 swap the model, then Active_Short_Feet sets the feet and the
            // Short_Feet flag from this id and gender.
            case 31:
            case 32:
            case 33:
                GameObject pr_short = GameObject.Find("Ninos/Grp_Nino/Grp_Short");
                if (gender == 0) {
                    pr_short.transform.FindChild(DataManager.instance.character_configuration.gpr_short_element).gameObject.SetActive(false);
                    pr_short.transform.FindChild("Male_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_short_element = "Male_" + id;
                    Active_Short_Feet();
                } else {
                    pr_short.transform.FindChild(DataManager.instance.character_configuration.gpr_short_element).gameObject.SetActive(false);
                    pr_short.transform.FindChild("Female_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_short_element = "Female_" + id;
                    Active_Short_Feet();
                }
                for (int i = 0; i < Male_Short_Customization_Panel.transform.childCount; i++) {
                    Male_Short_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    Female_Short_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }

                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                break;
            // Shirts 41 to 43 swap and highlight in the same way, without touching any other part.
            case 41:
            case 42:
            case 43:
                GameObject pr_tshirt = GameObject.Find("Ninos/Grp_Nino/Grp_T-Shirt");
                if (gender == 0) {
                    pr_tshirt.transform.FindChild(DataManager.instance.character_configuration.gpr_tshirt_element).gameObject.SetActive(false);
                    pr_tshirt.transform.FindChild("Male_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_tshirt_element = "Male_" + id;
                } else {
                    pr_tshirt.transform.FindChild(DataManager.instance.character_configuration.gpr_tshirt_element).gameObject.SetActive(false);
                    pr_tshirt.transform.FindChild("Female_" + id).gameObject.SetActive(true);
                    DataManager.instance.character_configuration.gpr_tshirt_element = "Female_" + id;
                }

                for (int i = 0; i < Male_TShirt_Customization_Panel.transform.childCount; i++) {
                    Male_TShirt_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    Female_TShirt_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                }
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                break;
            // Id -1 marks a hair colour swatch. The swatch's own Image colour, converted to a
            // Color32 with byte channels, tints the current hair model and is saved channel by
            // channel, so Start can later rebuild the same tint and find this swatch.
            case -1:
                GameObject pr_hair_to_change = GameObject.Find("Ninos/Grp_Nino/Grp_Hair");
                Color32 color = gameObject.GetComponent<Image>().color;
                pr_hair_to_change = pr_hair_to_change.transform.FindChild(DataManager.instance.character_configuration.gpr_hair_element).gameObject;
                pr_hair_to_change.GetComponent<SkinnedMeshRenderer>().material.color = color;
                DataManager.instance.character_configuration.hair_color.r = color.r;
                DataManager.instance.character_configuration.hair_color.g = color.g;
                DataManager.instance.character_configuration.hair_color.b = color.b;
                DataManager.instance.character_configuration.hair_color.a = color.a;
                // Only the colour panel of this button's gender is cleared before the swatch's
                // entry is highlighted.
                if (gender == 0) {
                    for (int i = 0; i < Male_Hair_Color_Customization_Panel.transform.childCount; i++) {
                        Male_Hair_Color_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    }
                } else {
                    for (int i = 0; i < Female_Hair_Color_Customization_Panel.transform.childCount; i++) {
                        Female_Hair_Color_Customization_Panel.transform.GetChild(i).GetComponent<Image>().color = Normal_Color;
                    }
                }
                gameObject.transform.parent.GetComponent<Image>().color = Selected_Color;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Leaves the hair colour sub-panel for this button's gender and reopens its hair item list,
    /// undoing the switch made by the hair item case of Clicked.
    /// </summary>
    public void Back() {
        if (gender == 0) {
            Male_Hair_Color_Customization_Panel.SetActive(false);
            Male_Hair_Customization_Panel.SetActive(true);
        } else {
            Female_Hair_Color_Customization_Panel.SetActive(false);
            Female_Hair_Customization_Panel.SetActive(true);
        }
    }

    public void Update_and_Back() {
        // The avatar image comes from the camera at Ninos/ScreenShot Camera, found by path at each
        // call.
        Camera camera = GameObject.Find("Ninos/ScreenShot Camera").GetComponent<Camera>();
        int Size = 256;
        // The render target is 256 by 256 with a 24-bit depth buffer; the Texture2D has no alpha
        // channel and no mipmaps, so the PNG holds RGB only.
        RenderTexture rt = new RenderTexture(Size, Size, 24, RenderTextureFormat.ARGB32);
        Texture2D screenShot = new Texture2D(Size, Size, TextureFormat.RGB24, false);
        // Pointing the camera at the RenderTexture and calling Render draws one frame off-screen.
        camera.targetTexture = rt;

        camera.Render();
        // ReadPixels copies from RenderTexture.active, so the target must be made active first;
        // the rectangle starts at the origin and covers the whole square.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, Size, Size), 0, 0);

        // Restoring the active target and the camera's target lets later rendering go to the
        // screen again.
        RenderTexture.active = null;
        camera.targetTexture = null;
        // The PNG bytes are placed on DataManager before Save is called, and the level change
        // comes last.
        DataManager.instance.Character_Image = screenShot.EncodeToPNG();

        SaveAndLoad.instance.Save();
        DataManager.instance.LoadLevel("Main UI");
    }

    /// <summary>
    /// Sets the foot shape from the shorts choice. For gender 0, id 31 gives short feet; for any
    /// other gender, id 32 does; every other shorts id gives long feet. For example, a female
    /// button with id 32 hides the Pie_Largo pair, shows the Pie_Corto pair and sets Short_Feet to
    /// true, while a male button with id 32 does the opposite and sets it to false. It is only
    /// called from the shorts case of Clicked, where id is the pressed item.
    /// </summary>
    void Active_Short_Feet() {
        GameObject pr_skin = GameObject.Find("Ninos/Grp_Nino/Grp_Skin");
        if (gender == 0) {
            if (id == 31) {
                for (int i = 0; i < pr_skin.transform.childCount; i++) {
                    // Only the first active skin, the one now worn, is changed; if no skin is
                    // active, only the flag is set.
                    if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                        GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                        for (int j = 0; j < aux.transform.childCount; j++) {
                            if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(false);
                            } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(true);
                            }
                        }
                        break;
                    }
                }
                // The flag lets a later skin change in Clicked give the new skin this same foot
                // shape.
                DataManager.instance.Short_Feet = true;
            } else {
                for (int i = 0; i < pr_skin.transform.childCount; i++) {
                    if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                        GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                        for (int j = 0; j < aux.transform.childCount; j++) {
                            if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(true);
                            } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                }
                DataManager.instance.Short_Feet = false;
            }
        } else {
            // Female short feet follow id 32 rather than 31.
            if (id == 32) {
                for (int i = 0; i < pr_skin.transform.childCount; i++) {
                    if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                        GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                        for (int j = 0; j < aux.transform.childCount; j++) {
                            if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(false);
                            } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(true);
                            }
                        }
                        break;
                    }
                }
                DataManager.instance.Short_Feet = true;
            } else {
                for (int i = 0; i < pr_skin.transform.childCount; i++) {
                    if (pr_skin.transform.GetChild(i).gameObject.activeSelf) {
                        GameObject aux = pr_skin.transform.GetChild(i).gameObject;
                        for (int j = 0; j < aux.transform.childCount; j++) {
                            if (aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Largo_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(true);
                            } else if (aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Izq" || aux.transform.GetChild(j).gameObject.name == "Pie_Corto_Der") {
                                aux.transform.GetChild(j).gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                }
                DataManager.instance.Short_Feet = false;
            }
        }
    }
}
