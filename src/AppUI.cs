/*
 * Drives every screen of the navigation-training interface from one MonoBehaviour. Show hides all
 * children of the UI root and then fills and wires exactly one page, found by slash-separated
 * paths through a UIAdapter wrapped around the scene's Canvas. Buttons call back into Show or into
 * App.controller, so moving between pages is a chain of click handlers registered each time a page
 * is shown. Selection handlers write parseCurrentChallenge, parseProgressblock and
 * LvlDifficultySelection before showing the next page, because the difficulty, instruction and
 * progress pages read those fields. Texts and sprites are chosen by comparing challenge names with
 * six fixed strings.
 */
using Common.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Main script for managing the user interface.
/// </summary>
public class AppUI : MonoBehaviour
{
    /// <summary>
    /// Built in Awake around the first Canvas found; every ui[...] lookup in this class is a path
    /// string that has to match object names under that canvas, so renaming an object in the
    /// hierarchy means changing the matching strings here.
    /// </summary>
    private UIAdapter ui;                               // GameObject hierarchy of the user interface
    /// <summary>
    /// Must be assigned before any feedback animation runs, because every Animate_ and PointUp
    /// method parents its new instance under this canvas's transform.
    /// </summary>
    public Canvas UI_Canvas;                            // Reference necessary for instantiated objects in the pause menu

    /// <summary>
    /// Overwritten by the Minimap start button on each click with the FirstPersonController found
    /// on the object named FPSController(Clone), so it always points at the most recently looked-up
    /// player.
    /// </summary>
    public FirstPersonController fpsscript;             // The fpsScript for free movement after taking a look at the minimap

    /// <summary>
    /// Name of the challenge picked in either selection menu; showTaskInstructionsMenu and
    /// TaskProgressMenu compare it with the six fixed names, and the initial "empty" matches none
    /// of them, so those pages then fill in no challenge-specific content.
    /// </summary>
    public string parseCurrentChallenge = "empty";      // parsed value to set what the current active exercise is.   
    /// <summary>
    /// Zero-based level the user has reached in the chosen challenge, copied from blockProgress by
    /// the training selection button; showTraining_Difficulty unlocks every level button up to and
    /// including this index.
    /// </summary>
    public int parseProgressblock;                      // Needs to be parsed as a public value. In the Button calls a private value cannot be parsed through the lambda expression.

    public Color select = new Color(196f, 142f, 0f, 255f);

    private string CorsiMessage;

    /// <summary>
    /// Spawned under UI_Canvas by PointUp_Animation; the prefab needs a child named Point_Up_image
    /// that carries an Animator, or the lookup there fails.
    /// </summary>
    public GameObject PointUp_prefab;                   // Prefab for the feedback for a successful navigation attempt. 
    /// <summary>
    /// Replaced by the Animator of each new PointUp instance, so an Inspector value here does not
    /// survive the first call.
    /// </summary>
    public Animator PointUp_Anim_prefab;
    /// <summary>
    /// Needs a child named 2Point_Up_image with an Animator for TwoPointUp_Animation; like the
    /// one-point field, the matching Animator field below is overwritten on each call.
    /// </summary>
    public GameObject TwoPointUp_prefab;                // Prefab for the feedback for a successful navigation attempt and an advancement in difficulty. 
    public Animator TwoPointUp_Anim_prefab;
    /// <summary>
    /// Needs children PointDown_L, PointDown_R and PointDown_M, each with an Animator, for both
    /// PointDown methods.
    /// </summary>
    public GameObject PointDown_prefab;                 // Prefab for the feedback for an unsuccessful navigation attempt. 
    /// <summary>
    /// Together with the next two fields, holds the left, right and text Animators of the most
    /// recent PointDown instance; both PointDown methods overwrite all three every time they run.
    /// </summary>
    public Animator PointDown_Anim_prefab_L;
    public Animator PointDown_Anim_prefab_R;
    public Animator PointDown_Anim_prefab_M;


    #region Sprite icons
    /// Sprites used throughout the UI
    public Sprite egonav, egoori, egoldm;                   // Sprites used in egocentric trainings
    /// <summary>
    /// Allocentric icons pair with challenge names as allocfg for Configuration, allodst for Distal
    /// and allomap for Map use; the ego icons pair egonav, egoori and egoldm with Navigation,
    /// Orientation and Landmarks in the same way.
    /// </summary>
    public Sprite allocfg, allodst, allomap;                // Sprites used in allocentric trainings
    /// <summary>
    /// LevelLocked marks level buttons above parseProgressblock, LevelOpen marks the reached level
    /// and every level below it.
    /// </summary>
    public Sprite LevelLocked, LevelOpen;                   // Sprites used for level selection
    /// <summary>
    /// Styled by index in showTraining_Difficulty, so element B is treated as level index B:
    /// element 0 is the first level, element 8 the ninth.
    /// </summary>
    public Button[] LevelButtons;
    /// <summary>
    /// Zero-based level written by the SelectLevelN handlers, SelectLevel1 writing 0 and
    /// SelectLevel9 writing 8; each handler writes it before showing the instructions, because
    /// showTaskInstructionsMenu reads it to pick the Map use instruction tier.
    /// </summary>
    public int LvlDifficultySelection;                      // (re)sets which level was selected in the menu, so the correct level is started.
    #endregion

    #region Instruction Sprites
    /// Sprites used in the DemoHUD
    public Sprite Inst_ego_seq_1;
    public Sprite Inst_ego_seq_2;
    public Sprite Inst_ego_seq_3;
    public Sprite Inst_ego_lm_1;
    public Sprite Inst_ego_lm_2;
    public Sprite Inst_ego_lm_3;
    public Sprite Inst_ego_pts_1;
    public Sprite Inst_ego_pts_2;
    public Sprite Inst_ego_pts_3;
    /// <summary>
    /// Inst_allo_map_4 and Inst_allo_map_5 appear only in the highest Map use tier, for levels
    /// above index 5; the two lower tiers reuse images 1 to 3.
    /// </summary>
    public Sprite Inst_allo_map_1;
    public Sprite Inst_allo_map_2;
    public Sprite Inst_allo_map_3;
    public Sprite Inst_allo_map_4;
    public Sprite Inst_allo_map_5;
    public Sprite Inst_allo_dist_1;
    public Sprite Inst_allo_dist_2;
    public Sprite Inst_allo_dist_3;
    /// <summary>
    /// The allo_loc images and texts belong to the Configuration instructions, the allo_dist ones
    /// to Distal and the ego_pts ones to Orientation, as showTaskInstructionsMenu pairs them.
    /// </summary>
    public Sprite Inst_allo_loc_1;
    public Sprite Inst_allo_loc_2;
    public Sprite Inst_allo_loc_3;
    #endregion

    #region Instruction texts
    /// Instruction texts in the DemoHUD

    private const string GText_ego_seq = "In deze training gaat u oefenen met het onthouden van een reeks afslagen. Het onthouden van een volgorde (zoals links-recht-links) is een simpele strategie, die goed te gebruiken is als u in een nieuwe of drukke omgeving bent. Probeer de route vanuit het eigen-perspectief te onthouden.";
    /// <summary>
    /// Each GText_ goal text goes into the Instruction_Dynamic_Goal text of TaskInstructionsMenu,
    /// one per challenge, above the three numbered panels.
    /// </summary>
    private const string GText_ego_lm = " In deze training gaat u oefenen met het koppelen van een herkenningspunt aan een richting. Als u een koppeling onthoudt tussen een herkenningspunt en een actie (bij de slager links), dan hoeft u relatief weinig te andere informatie te onthouden.";
    private const string GText_ego_pts = "In deze training gaat u oefenen met het behouden en het bijwerken van uw richtingsgevoel. Stel het richtingsgevoel voor als een kompas dat altijd naar uw startlocatie wijst. Houd de wijsrichting van dit denkbeeldige kompas in gedachte en pas deze aan tijdens het lopen door de gangen. Deze strategie is goed te gebruiken in onbekende omgevingen. De strategie vereist wel dat u tijdens het navigeren alert blijft.";
    private const string GText_allo_map = "In deze training gaat u oefenen met het gebruik van een plattegrond. Planning speelt een belangrijke rol: stippel voordat u gaat wandelen een route uit. Deze strategie vereist dat u een plattegrond of navigatiesysteem gebruikt.";
    private const string GText_allo_dist = "In deze training gaat u oefenen met het helikopter perspectief. U leert welke informatie u moet onthouden wanneer u een plattegrond gebruikt. Ook gaat u oefenen met plaatsbepaling aan de hand van opvallende herkenningspunten in de omgeving. ";
    private const string GText_allo_loc = "In deze training gaat u oefenen met het onthouden van plaatsen en de volgorde waarop deze bezocht moeten worden. U oefent zo met het gebruiken van informatie van een plattegrond, zonder dat u specifieke herkenningspunten hoeft te onthouden. Bestudeer de plattegrond goed en stippel een route uit. ";

    // Game_1 training
    private const string Gtext_ego_seq_1 = "U bekijkt eerst een demonstratieroute door de stad. Onthoud de volgorde van link-rechts afslagen.";
    /// <summary>
    /// Each Gtext_ trio fills panels 1 to 3 of TaskInstructionsMenu in order, alongside the Inst_
    /// sprite with the same suffix.
    /// </summary>
    private const string Gtext_ego_seq_2 = "U wordt in de omgeving geplaats. Herhaal de volgorde van links-rechts afslagen uit de demonstratieroute.";
    private const string Gtext_ego_seq_3 = "Als u bij een kruispunt de juiste afslag neemt, verdient u 1 punt. Als u een verkeerde afslag inslaat verliest u 1 punt. Er volgen 3 rondes.";

    // Game_2 training
    private const string Gtext_ego_lm_1 = "U bekijkt eerst een demonstratieroute door de stad. Onthoud de herkenningspunten en de bijbehorende afslag richting. De volgorde van de herkenningspunten hoeft u niet te onthouden.";
    private const string Gtext_ego_lm_2 = "U wordt in de omgeving geplaats. Neem bij elk herkenningspunt die juiste afslag. Let op: de volgorde waarop u de herkenningspunten tegenkomt kan anders zijn dan in de demonstratie.";
    private const string Gtext_ego_lm_3 = "Als u bij een herkenningspunt de juiste afslag neemt, verdient u 1 punt. Als u een verkeerde afslag neemt verliest u 1 punt. Er volgen 3 rondes.";

    // Game_3 training
    private const string Gtext_ego_pts_1 = "U gaat zo door een gebouw wandelen. U start bij de ingang (de startlocatie) en volgt de gang naar het eindpunt";
    private const string Gtext_ego_pts_2 = "Na enkele meters wordt u gevraagd te wijzen naar de ingang van het gebouw. Wijs met de vinger in de juiste richting en druk op SPATIE.";
    private const string Gtext_ego_pts_3 = "Na het wijzen worden de muren doorzichtig. U ziet waarnaar u gewezen heeft. Gebruik deze informatie om u te heroriënteren. U verdient punten naarmate u preciezer wijst. Er volgen 3 rondes";

    // Game_4 training
    private const string Gtext_allo_dist_1 = "U krijgt zo een plattegrond te zien van de omgeving. De rode stip laat zien waar u heen moet lopen. Onthoud waar de rode stip ligt ten opzichte van andere voorwerpen";
    private const string Gtext_allo_dist_2 = "U wordt in de omgeving geplaatst. Denk terug aan de plattegrond. Gebruik de voorwerpen in de omgeving om te bepalen waar het doel (de rode stip) ligt.";
    private const string Gtext_allo_dist_3 = "Probeer met zo min mogelijk stappen naar het doel te lopen. Bovenaan het scherm worden uw stappen bijgehouden. Hoe minder stappen u zet, des te meer punten u verdiend. Er volgen 3 rondes.";

    // Game_5 training
    private const string Gtext_allo_loc_1 = "U krijgt een plattegrond te zien van de tuin met daarin 9 perkjes. U moet de perkjes in een bepaalde volgorde bezoeken. De cijfers op de plattegrond geven de volgorde aan.";
    private const string Gtext_allo_loc_2 = "U wordt in de omgeving geplaatst. Loop naar het eerste perkje en druk op SPATIE. Als dit de juiste plek was verdient u een punt. Was het de verkeerde plek, dan verliest u een punt.";
    private const string Gtext_allo_loc_3 = "Denk terug aan de plattegrond en bezoek de perkjes in de juiste volgorde. Probeer zo veel mogelijk punten te verdienen. Er volgen 3 rondes.";

    // Game_6 training
    private const string Gtext_allo_map_1_1 = "U krijgt een plattegrond te zien van de stad. De blauwe cirkel laat uw huidige positie in de stad zien. De rode cirkel geeft aan waar u heen moet lopen";
    /// <summary>
    /// The Map use texts are numbered _1, _2 and _3 by tier: showTaskInstructionsMenu uses the _1
    /// texts for levels 0 to 2, _2 for 3 to 5 and _3 for 6 and above.
    /// </summary>
    private const string Gtext_allo_map_1_2 = "U krijgt een plattegrond te zien van de stad. De blauwe cirkel is uw startlocatie. Deze cirkel beweeg niet met u mee. De rode cirkel geeft aan waar u heen moet lopen";
    private const string Gtext_allo_map_1_3 = "U krijgt eerst een plattegrond te zien van de stad. U start bij de blauwe cirkel en moet naar de rode cirkel lopen. Stippel een route uit. Denk vooruit! Wat gaat u doen als u bij kruispunt X aankomt?";

    /// <summary>
    /// The second panel's text for each tier; this is where the tiers differ most in what the user
    /// is told about the map during the walk.
    /// </summary>
    private const string Gtext_allo_map_2_1 = "Tijdens het afleggen van de route kunt u steeds kijken op de plattegrond waar u bent. Neem de kortste route naar de rode stip. Probeer zo min mogelijk kruispunten te bezoeken. ";
    private const string Gtext_allo_map_2_2 = "Gebruik de plattegrond om te bepalen waar u vandaan komt. Kijk steeds hoe u gelopen bent vanaf het startpunt. Neem de kortste route naar de rode stip. Probeer zo min mogelijk kruispunten te bezoeken. ";
    private const string Gtext_allo_map_2_3 = "U ziet de plattegrond alleen <b>voordat</b> u begint. U moet de uitgestippelde route nu zonder plattegrond afleggen. Bedenk steeds welke afslag u moet nemen bij elk kruispunt.";

    /// <summary>
    /// The three scoring texts are identical, so only the first two panels change wording between
    /// Map use tiers.
    /// </summary>
    private const string Gtext_allo_map_3_1 = "Als u kruispunt bezoekt, verliest u een punt. Pas op voor wegwerkzaamheden: hier verliest u 2 punten. Probeer de kortste route te bepalen om zo min mogelijk punten te verliezen. Er volgen 3 rondes.";
    private const string Gtext_allo_map_3_2 = "Als u kruispunt bezoekt, verliest u een punt. Pas op voor wegwerkzaamheden: hier verliest u 2 punten. Probeer de kortste route te bepalen om zo min mogelijk punten te verliezen. Er volgen 3 rondes.";
    private const string Gtext_allo_map_3_3 = "Als u kruispunt bezoekt, verliest u een punt. Pas op voor wegwerkzaamheden: hier verliest u 2 punten. Probeer de kortste route te bepalen om zo min mogelijk punten te verliezen. Er volgen 3 rondes.";
    #endregion

    #region Tip texts in the PostTrainingTips
    /// Tip texts in the PostTrainingTips menu

    // Game_1 is ego_sequence or Sequence of Locomotor decisions, as the game is called in the software
    private const string Tip1Text_ego_seq1 = "<b>Tip 1:</b> Goed navigeren begint met een goede voorbereiding. Beslis voordat u de deur uit gaat dat u deze strategie gaat gebruiken.";
    /// <summary>
    /// Five tips per challenge are written into InsertTip1 to InsertTip5 of PostTrainingTips; every
    /// string carries its own bold heading, which depends on rich text being enabled on those
    /// labels.
    /// </summary>
    private const string Tip1Text_ego_seq2 = "<b>Tip 2:</b> Maak eens een lijst van afslagen van u huis naar een bekende plek (zoals de supermarkt). Zo kunt u de strategie in een veilige omgeving uittesten.";
    private const string Tip1Text_ego_seq3 = "<b>Tip 3:</b> Wanneer u eenmaal een lijst hebt van een reeks afslagen, bedenk dan dat de omgekeerde volgorde u helpt de weg naar de beginplaats te vinden: Links-Rechts-Links wordt Rechts-Links-Rechts";
    private const string Tip1Text_ego_seq4 = "<b>Tip 4:</b> Bij deze strategie hoeft u geen herkenningspunten te onthouden. Focus u enkel op het onthouden van een lijst met afslagen";
    private const string Tip1Text_ego_seq5 = "<b>Tip 5:</b> Wees bewust van alle afslagen die u tegenkomt. Let ook op kruispunten met wegen die rechtdoor gaan.";

    // Game_2 is ego_landmarks or Landmarks and Routes, as the game is called in the software
    private const string Tip1Text_ego_lm1 = "<b>Tip 1:</b> Navigeren begint met een goede voorbereiding. Bepaal voordat u de deur uit gaat dat u deze strategie gaat gebruiken. ";
    private const string Tip1Text_ego_lm2 = "<b>Tip 2:</b> Probeer tijdens het navigeren uw aandacht enkel te richten op herkenningspunten in de omgeving en de afslagen die u hier neemt.";
    private const string Tip1Text_ego_lm3 = "<b>Tip 3:</b> Probeer eens een ezelsbruggetje te maken met herkenningspunten en afslagen";
    private const string Tip1Text_ego_lm4 = "<b>Tip 4:</b> Onthoud herkenningspunten die uniek zijn: Liever een herkenbaar standbeeld dan een lantaarnpaal.";
    private const string Tip1Text_ego_lm5 = "<b>Tip 5:</b> Onthoud herkenningspunten die stabiel zijn: Liever een herkenbaar gebouw dan een geparkeerde auto";

    // Game_3 is ego_orientation or Sense of Direction, as the game is called in the software
    private const string Tip1Text_ego_pts1 = "<b>Tip 1:</b> Zoals in de training te zien kunt u deze strategie gebruiken in een gebouw. De strategie kan ook gebruikt buiten gebruikt worden.";
    private const string Tip1Text_ego_pts2 = "<b>Tip 2:</b> Wanneer u in een nieuwe stad aankomt, dan kunt u de locatie van het station, uw geparkeerde auto of uw hotel als startlocatie gebruiken.";
    private const string Tip1Text_ego_pts3 = "<b>Tip 3:</b> Probeer tijdens het afleggen van een route regelmatig terug te denken aan de startlocatie. Als u dit niet bijhoudt kunt u verdwalen.";
    private const string Tip1Text_ego_pts4 = "<b>Tip 4:</b> Wanneer u een bocht maakt of aflaat, dan zal uw oriëntatie ten opzichte van de startlocatie wijzigen. Dit is een goed moment om u te heroriënteren.";
    private const string Tip1Text_ego_pts5 = "<b>Tip 5:</b> Als u deze strategie gebruikt hoeft u geen herkenningspunten te onthouden. Richt u volledig op het behouden van uw richtingsgevoel.";

    // Game_4 is allo_distal_landmarks or Distal Landmarks, as the game is called in the software
    private const string Tip1Text_allo_dist1 = "<b>Tip 1:</b> Wanneer u aankomt in een onbekende omgeving, kijk dan eerst eens goed om u heen welke herkenningspunten er aanwezig zijn.";
    private const string Tip1Text_allo_dist2 = "<b>Tip 2:</b> Zijn er herkenningspunten in de omgeving die altijd zichtbaar zijn (zoals een kerktoren)? Onthoud uw positie ten opzichte van deze herkenningspunten.";
    private const string Tip1Text_allo_dist3 = "<b>Tip 3:</b> Teken eens een plattegrond van een omgeving die u goed kent. Geef de herkenningspunten aan op de kaart. Hierdoor versterkt u uw helikopter-perspectief.";
    private const string Tip1Text_allo_dist4 = "<b>Tip 4:</b> Probeer eens te bedenken wat de afstanden tussen herkenningspunten zijn in een bekend gebied.";
    private const string Tip1Text_allo_dist5 = "<b>Tip 5:</b> Gebruik eens een plattegrond (of Google maps) tijdens een wandeling. Kunt u steeds aangeven waar u op de kaart bent?";

    // Game_5 is map_use or Map Use, as the game is called in the software.
    private const string Tip1Text_allo_map1 = "<b>Tip 1:</b> Goed navigeren begint met een goede voorbereiding. Plan voor u de deur uit gaat uw route en strategie.";
    private const string Tip1Text_allo_map2 = "<b>Tip 2:</b> Bekijk voordat u de deur uit gaat uw route eens op google maps. Probeer belangrijke kruispunten te onthouden.";
    private const string Tip1Text_allo_map3 = "<b>Tip 3:</b> Wanneer u een navigatiehulpmiddel gebruikt (bijvoorbeeld op de telefoon), denk dan actief mee over de route. Bedenk wat u zal tegenkomen als u een afslag neemt.";
    private const string Tip1Text_allo_map4 = "<b>Tip 4:</b> Stel uzelf de vraag: Hoe ziet de route die ik loop er uit van een helikopter-perspectief?";
    private const string Tip1Text_allo_map5 = "<b>Tip 5:</b> Bedenk dat u altijd terug kunt lopen naar een bekend kruispunt. Neem de tijd om goed te bedenken waar u heen gaat lopen.";

    // Game_6 is lm_corsi or Locations and Place, as the game is called in the software
    private const string Tip1Text_lm_corsi1 = "<b>Tip 1:</b> Wanneer u een route aflegt, dan zal u locaties in een bepaalde volgorde tegenkomen. Stel een plattegrond voor van de omgeving en geef belangrijke locaties een nummer.";
    private const string Tip1Text_lm_corsi2 = "<b>Tip 2:</b> Denk tijdens het navigeren terug aan de plattegrond met de genummerde locaties. Waar liggen de locaties ten opzichte van elkaar?";
    private const string Tip1Text_lm_corsi3 = "<b>Tip 3:</b> Denk terug aan de plattegrond. Kunt u een kortere route bedenken?";
    private const string Tip1Text_lm_corsi4 = "<b>Tip 4:</b> In deze training komt u er achter hoeveel locaties u kunt onthouden. Probeer in de echte wereld niet meer locaties te onthouden dan in deze training.";
    private const string Tip1Text_lm_corsi5 = "<b>Tip 5:</b> Gebruik deze strategie eens in een supermarkt. Geef de schappen een volgorde nummer en hou u aan de route.";
    #endregion

    #region Tips shown after pausing the game
    // Tips shown in the PauseMenu

    // Tips for the sequence game, Sequence of Locomotor decisions.
    private const string MenuTip_ego_seq_1 = "Als u een doodlopende gang in slaat heeft u een verkeerde afslag genomen en verliest u 1 punt.";
    /// <summary>
    /// Three tips per challenge, matching the MenuTip1 to MenuTip3 labels that the PauseMenu case
    /// of Show fills.
    /// </summary>
    private const string MenuTip_ego_seq_2 = "Onthoud de demonstratie route vanuit het eigen-perspectief. Onthoud bij elk kruispunt de actie in de juiste volgorde.";
    private const string MenuTip_ego_seq_3 = "Tel hoeveel afslagen u genomen heeft. Hoevaak links en hoevaak rechts.";

    // Tips for the sense of direction game, Sense of Direction
    private const string MenuTip_ego_pts_1 = "Stel het richtingsgevoel voor als een kompas dat altijd naar de start positie wijst. Werk de wijsrichting van dit kompas bij tijdens het lopen.";
    private const string MenuTip_ego_pts_2 = "Let goed op bij het heroriënteren (wanneer de muren doorzichtig worden). Stel het denkbeeldige kompas bij. ";
    private const string MenuTip_ego_pts_3 = "De rode pijl geeft aan welke kant u op moet lopen na het wijzen.";

    // Tips for the landmarks game, Landmarks and Routes
    private const string MenuTip_ego_lm_1 = "De volgorde van de kruispunten kan anders zijn dan in de demonstratie video. Onthoud enkel de afslagen bij herkenningspunten.";
    private const string MenuTip_ego_lm_2 = "Kunt u een ezelsbruggetje bedenken om de richting bij het herkenningspunt te onthouden?";
    private const string MenuTip_ego_lm_3 = "Als u een doodlopende gang in slaat heeft u een verkeerde afslag genomen";

    // Tips for the map use game, Map use
    private const string MenuTip_allo_map_1 = "Gebruik de doodlopende gangen als oriëntatiepunten. Deze staan ook op de plattegrond aangegeven.";
    private const string MenuTip_allo_map_2 = "Maak een plan voordat u begint te lopen. Welke herkenningspunten verwacht u tegen te komen? Als u tijdens het lopen een ander herkenningspunt tegenkomt, bedenk dan wat er mis gaat.";
    private const string MenuTip_allo_map_3 = "Soms moet u de omgeving verkennen voordat u weet waar u op de plattegrond bent. U kunt altijd teruglopen naar het vorige kruispunt";

    // Tips for the distal landmark game, Distal Landmarks
    private const string MenuTip_allo_dist_1 = "Als de stappenteller (de gele balk middenboven) leeg is wordt de locatie van de rode stip aangegeven met een rood pijltje";
    private const string MenuTip_allo_dist_2 = "Probeer denkbeeldige lijnen te trekken tussen de voorwerpen. Dit help met het structureren van de ruimte.";
    private const string MenuTip_allo_dist_3 = "Kijk eerst rond voordat u begint te lopen, rondkijken kost u geen punten.";

    // Tips for the locations and routes game, Locations and routes
    private const string MenuTip_lm_corsi_1 = "Denk terug aan de plattegrond, waar bevindt u zich nu?";
    private const string MenuTip_lm_corsi_2 = "Gebruik het startpunt als referentiepunt.";
    private const string MenuTip_lm_corsi_3 = "Wanneer u op SPATIE heeft gedrukt, kijk dan naar de score. Indien deze +1 ziet, heeft u goed geantwoord en kunt u door.";
    #endregion

    /// <summary>
    /// Keeps the first AppUI as App.ui and has any later instance call Destroy on its own
    /// GameObject. Using Awake rather than Start sets App.ui before other scripts' Start methods
    /// run, so they can already call into it.
    /// </summary>
    private void Awake()
    {
        if (App.ui == null)
        {
            App.ui = this;
        }
        else
        {
            gameObject.Destroy();
        }

        // The adapter is rooted at whichever Canvas FindObjectOfType returns; with several active
        // canvases in the scene, all paths below resolve against that one only.
        ui = new UIAdapter
        {
            transform = FindObjectOfType<Canvas>().transform as RectTransform
        };
    }

    void Start()
    {
    }

    void Update()
    {
        // Runs every frame while a session exists, so the coin and Corsi labels follow the model
        // without the game code writing to the UI.
        if (App.model.currentSession != null)
        {
            // Collected coins over the maximum, for example 4 of 10 gives "4/10"; Show(Gameplay)
            // sets the same label once, and this line keeps it current afterwards.
            ui["GameHUD/CoinsLabel"].text.text = string.Format("{0}/{1}", App.model.currentSession.inventoryCoins, App.controller.MaxCoins);
            // CurrentOrder is zero-based, so at 0 the text asks for the 1e location and at 2 for
            // the 3e.
            ui["GameHUD/MiniInstructions/CorsiTxt"].text.text = string.Format("Loop naar de {0}e locatie en druk op spatie", Controller.CurrentOrder + 1);
        }
    }

    /// <summary>
    /// Every child of the UI root is hidden first, so after the call only the requested page is
    /// visible, and an open ErrorPanel is hidden too. Each case then shows its page and registers
    /// its button handlers again, so those handlers read the model as it is when clicked. A page
    /// value with no case leaves every child hidden.
    /// </summary>
    public void Show(UIPage page)    // Shows the menu/pages and ensures all other objects of the UI hierarchy are not visible
    {
        foreach (var child in ui.children())
        {
            child.hide();
        }

        switch (page)
        {
            case UIPage.StartMenu:
                // The cursor is unlocked and made visible here so the menu can be clicked whatever
                // lock state earlier pages left behind.
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                ui["StartMenu"].show(true);
                // Tab buttons call Show directly and stay inside this class, whereas logout and
                // game actions go through App.controller.
                ui["StartMenu/StartMenuTab/StartMenu_Training"].onClick(() => Show(UIPage.TrainingSelect));
                ui["StartMenu/StartMenuTab/StartMenu_Educatie"].onClick(() => Show(UIPage.EducatieMenu));
                ui["StartMenu/StartMenuTab/StartMenu_Hulp"].onClick(() => Show(UIPage.HulpMenu));
                ui["StartMenu/StartMenuTab/StartMenu_Afsluiten"].onClick(() => Application.Quit());
                // Logout clears the service session first and only then asks the controller for
                // the login page.
                ui["StartMenu/Button_Logout"].onClick(() =>
                {
                    App.service.Logout();
                    App.controller.Navigate(UIPage.Login);
                });

                break;

            // Pages with more setup are handed to helper methods; each helper shows its own root
            // object again, since the loop above hid it.
            case UIPage.SelectGame:
                showGameSelection();

                break;

            case UIPage.TrainingSelect:

                showTrainingSelection();

                break;

            case UIPage.EducatieMenu:

                ui["EducatieMenu"].show(true);
                ui["EducatieMenu/EducatieTab/Educatie_Training"].onClick(() => Show(UIPage.TrainingSelect));
                ui["EducatieMenu/EducatieTab/Educatie_Hulp"].onClick(() => Show(UIPage.HulpMenu));
                ui["EducatieMenu/EducatieTab/Educatie_Afsluiten"].onClick(() => Application.Quit());
                break;

            case UIPage.Training_Difficulty:
                showTraining_Difficulty();
                break;

            case UIPage.PauseMenu:

                ui["PauseMenu"].show(true);
                ui["PauseMenu/PauseMenuPanel/ContentPanel/Paused_toMenu"].onClick(() =>
                {
                    // Unpause runs before AbortGame and the navigation to the start menu; Resume
                    // only calls Unpause, and this class does not hide the pause page itself.
                    App.controller.Unpause();
                    App.controller.AbortGame();
                    App.controller.Navigate(UIPage.StartMenu);
                });
                ui["PauseMenu/PauseMenuPanel/ContentPanel/Paused_Resume"].onClick(() => App.controller.Unpause());

                // Sequence of Locomotor decisions
                if (App.model.currentChallenge.name == "Navigation")
                {
                    // Names are matched exactly, including case and the space in "Map use"; a name
                    // matching none of the six checks leaves the three tip labels with whatever
                    // text they held last.
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_ego_seq_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_ego_seq_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_ego_seq_3;
                }

                // Sense of Direction
                if (App.model.currentChallenge.name == "Orientation")
                {
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_ego_pts_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_ego_pts_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_ego_pts_3;
                }

                // Landmarks and Routes
                if (App.model.currentChallenge.name == "Landmarks")
                {
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_ego_lm_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_ego_lm_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_ego_lm_3;
                }

                // Distal Landmarks
                if (App.model.currentChallenge.name == "Distal")
                {
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_allo_dist_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_allo_dist_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_allo_dist_3;
                }

                // Map Use
                if (App.model.currentChallenge.name == "Map use")
                {
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_allo_map_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_allo_map_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_allo_map_3;
                }

                // Locations and Places
                if (App.model.currentChallenge.name == "Configuration")
                {
                    ui["PauseMenu/Advice/Content/MenuTip1"].text.text = MenuTip_lm_corsi_1;
                    ui["PauseMenu/Advice/Content/MenuTip2"].text.text = MenuTip_lm_corsi_2;
                    ui["PauseMenu/Advice/Content/MenuTip3"].text.text = MenuTip_lm_corsi_3;
                }


                break;

            case UIPage.PostTrainingTips:
                ui["PostTrainingTips"].show(true);
                // Read once into a local for the six comparisons; as with the pause tips, an
                // unmatched name leaves InsertTip1 to InsertTip5 with their previous text.
                var challenge = App.model.currentChallenge.name;
                // The continue button closes the results and tips sequence that ShowResults starts
                // by going back to the start menu through the controller.
                ui["PostTrainingTips/Button"].onClick(() => App.controller.Navigate(UIPage.StartMenu));

                if (challenge == "Navigation")
                { 
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_ego_seq1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_ego_seq2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_ego_seq3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_ego_seq4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_ego_seq5;
                }

                if (challenge == "Orientation")
                {
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_ego_pts1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_ego_pts2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_ego_pts3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_ego_pts4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_ego_pts5;
                }

                if (challenge == "Landmarks")
                {
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_ego_lm1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_ego_lm2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_ego_lm3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_ego_lm4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_ego_lm5;
                }

                if (challenge == "Configuration")
                {
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_lm_corsi1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_lm_corsi2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_lm_corsi3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_lm_corsi4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_lm_corsi5;
                }

                if (challenge == "Distal")
                {
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_allo_dist1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_allo_dist2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_allo_dist3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_allo_dist4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_allo_dist5;
                }

                if (challenge == "Map use")
                {
                    ui["PostTrainingTips/TipsPanel/InsertTip1"].text.text = Tip1Text_allo_map1;
                    ui["PostTrainingTips/TipsPanel/InsertTip2"].text.text = Tip1Text_allo_map2;
                    ui["PostTrainingTips/TipsPanel/InsertTip3"].text.text = Tip1Text_allo_map3;
                    ui["PostTrainingTips/TipsPanel/InsertTip4"].text.text = Tip1Text_allo_map4;
                    ui["PostTrainingTips/TipsPanel/InsertTip5"].text.text = Tip1Text_allo_map5;
                }

                break;

            case UIPage.EndBlock:
                ui["EndBlock"].show(true);
                // After a block ends, the user returns to game selection rather than to the start
                // menu.
                ui["EndBlock/ToSelection_Button"].onClick(() => App.controller.Navigate(UIPage.SelectGame));
                break;

            case UIPage.HulpMenu:

                ui["HulpMenu"].show(true);
                ui["HulpMenu/HulpMenuTab/HulpMenu_Training"].onClick(() => Show(UIPage.TrainingSelect));
                ui["HulpMenu/HulpMenuTab/HulpMenu_Educatie"].onClick(() => Show(UIPage.EducatieMenu));
                ui["HulpMenu/HulpMenuTab/HulpMenu_Afsluiten"].onClick(() => Application.Quit());
                break;

            case UIPage.PPTRegister:
                ui["PPTRegister"].show(true);
                // Confirming registration sets the shared Log.allowedtoLog flag to 1 and only then
                // opens game selection, so the flag is already set for every game started from
                // there.
                ui["PPTRegister/Button"].onClick(() =>
                {
                    Log.allowedtoLog = 1;
                    Show(UIPage.SelectGame);
                });

                break;

            case UIPage.BackGroundMenu:
                ui["BackGroundMenu"].show(true);
                // The background, general instructions and game menu pages all lead back to
                // MainMenu through Show.
                ui["BackGroundMenu/Button_toMainMenu"].onClick(() => Show(UIPage.MainMenu));
                break;

            case UIPage.DemoHUD:
                ui["DemoHUD"].show(true);

                // Only Navigation and Landmarks switch between the two explanation panels; for
                // every other challenge both panels keep the state they had.
                if (App.model.currentChallenge.name == "Navigation")
                {
                    ui["DemoHUD/LM_uitleg"].hide();
                    ui["DemoHUD/noLM_uitleg"].show(true);
                }

                if (App.model.currentChallenge.name == "Landmarks")
                {
                    ui["DemoHUD/LM_uitleg"].show(true);
                    ui["DemoHUD/noLM_uitleg"].hide();
                }

                // Aborting the demo goes back to game selection, not to training selection.
                ui["DemoHUD/AbortButton"].onClick(() =>
                {
                    App.controller.AbortGame();
                    App.controller.Navigate(UIPage.SelectGame);
                });
                break;

            case UIPage.BetweenGames:
                ui["BetweenGames"].show(true);
                // roundIndex is zero-based, so after the first round, index 0, the text reads
                // "Ronde 1 voltooid!".
                ui["BetweenGames/RondeText"].text.text = string.Format("Ronde {0} voltooid!", App.model.currentSession.roundIndex + 1);
                break;

            case UIPage.TaskProgressMenu:
                TaskProgressMenu();
                break;

            case UIPage.TaskInstructionsMenu:
                showTaskInstructionsMenu();
                break;

            case UIPage.GeneralInstructionsMenu:

                ui["GeneralInstructionsMenu"].show(true);
                ui["GeneralInstructionsMenu/Button_toMainMenu"].onClick(() => Show(UIPage.MainMenu));
                break;

            case UIPage.ProgressMenu:
                showProgressMenu();
                break;

            case UIPage.MainMenu:
                ui["MainMenu"].show(true);
                ui["MainMenu/Button_Logout"].onClick(() =>
                {
                    App.service.Logout();
                    App.controller.Navigate(UIPage.Login);
                });
                ui["MainMenu/Button_Afsluiten"].onClick(() => Application.Quit());
                // MainMenu is the hub of the game-selection path, leading to games, progress,
                // general instructions and background information, besides logout and quit.
                ui["MainMenu/Button_toGameMenu"].onClick(() => Show(UIPage.SelectGame));
                ui["MainMenu/Button_toProgressMenu"].onClick(() => Show(UIPage.ProgressMenu));
                ui["MainMenu/Button_toInstructions"].onClick(() => Show(UIPage.GeneralInstructionsMenu));
                ui["MainMenu/Button_toBackGroundInfo"].onClick(() => Show(UIPage.BackGroundMenu));
                break;

            case UIPage.Login:
                ui["LoginMenu"].show(true);
                // clickedLogin reads the input fields when the button is clicked, not when the
                // page is shown.
                ui["LoginMenu/LoginPanel/LoginButton"].onClick(clickedLogin);
                ui["LoginMenu/Afsluiten"].onClick(() => Application.Quit());
                break;

            case UIPage.Results:
                // Only shows the page; ShowResults calls Show(Results) and then fills in its text
                // and button.
                ui["ResultMenu"].show(true);
                break;

            case UIPage.Minimap:

                ui["MinimapMenu"].show(true);
                // Distal and Configuration hide the start legend, and every other challenge shows
                // it. Configuration also hides the goal legend, and every other challenge shows it.
                if (App.model.currentChallenge.name == "Distal" || App.model.currentChallenge.name == "Configuration")
                {
                    ui["MinimapMenu/Legend/StartIcon"].hide();
                    ui["MinimapMenu/Legend/StartText"].hide();
                }

                if (App.model.currentChallenge.name != "Distal" && App.model.currentChallenge.name != "Configuration")
                {
                    ui["MinimapMenu/Legend/StartIcon"].show(true);
                    ui["MinimapMenu/Legend/StartText"].show(true);
                }

                ui["MinimapMenu/Legend/GoalIcon"].show(App.model.currentChallenge.name != "Configuration");
                ui["MinimapMenu/Legend/GoalText"].show(App.model.currentChallenge.name != "Configuration");

                ui["MinimapMenu/MinimapPanel/StartButton"].onClick(() =>
                {
                    // ShowGame runs first, then the player is found by the name
                    // FPSController(Clone) and given free movement; the lookup repeats on every
                    // click, so the field always holds the object found last.
                    App.controller.ShowGame();
                    fpsscript = GameObject.Find("FPSController(Clone)").GetComponent<FirstPersonController>();
                    fpsscript.freemovement();
                });

                break;

            case UIPage.Gameplay:
                ui["GameHUD"].show(true);

                // Each HUD part is set explicitly to shown or hidden, so a part shown for one
                // challenge does not stay visible when another challenge is played.
                if (App.model.currentChallenge.name == "Distal")
                {
                    ui["GameHUD/DistanceBar"].show(true);
                }

                if (App.model.currentChallenge.name != "Distal")
                {
                    ui["GameHUD/DistanceBar"].hide();
                }

                if (App.model.currentChallenge.name != "Map use")
                {
                    ui["GameHUD/MapUseText"].hide();
                }

                if (App.model.currentChallenge.name == "Map use")
                {
                    ui["GameHUD/MapUseText"].show(true);
                }

                if (App.model.currentChallenge.name == "Configuration")
                {
                    ui["GameHUD/MiniInstructions/CorsiTxt"].show(true);
                }

                if (App.model.currentChallenge.name != "Configuration")
                {
                    ui["GameHUD/MiniInstructions/CorsiTxt"].hide();
                }

                // The orientation bar takes its visibility straight from the name test, covering
                // both cases in one call, like the goal legend on the minimap.
                ui["GameHUD/OriTextBar"].show(App.model.currentChallenge.name == "Orientation");

                // Builds a label such as "<perspective> Distal 3.1" for blockIndex 2 and
                // roundIndex 0; both indexes are zero-based and shown one higher.
                ui["GameHUD/ProgressLabel"].text.text = string.Format("{0} {1} {2}.{3}",
                    App.model.currentUser.perspective,
                    App.model.currentChallenge.name,
                    App.model.currentSession.blockIndex + 1,
                    App.model.currentSession.roundIndex + 1);

                // Written once when the page opens; Update rewrites the same label every frame
                // while a session exists.
                ui["GameHUD/CoinsLabel"].text.text = string.Format("{0}/{1}",
                App.model.currentSession.inventoryCoins,
                App.controller.MaxCoins);

                // Abort leaves for game selection. Restart depends on App.model.currentSession
                // still holding blockIndex and roundIndex after AbortGame, because both are read
                // only when Navigate is called.
                ui["GameHUD/AbortButton"].onClick(() =>
                {
                    App.controller.AbortGame();
                    App.controller.Navigate(UIPage.SelectGame);
                });

                ui["GameHUD/RestartButton"].onClick(() =>
                {
                    App.controller.AbortGame();
                    App.controller.Navigate(App.model.currentChallenge, App.model.currentSession.blockIndex, App.model.currentSession.roundIndex);
                });

                if (App.model.currentChallenge.name == "Distal")
                {
                    // The in-game tips are English and fixed per challenge, unlike the Dutch
                    // constants above; each match replaces the whole text, and an unmatched name
                    // leaves the previous tips.
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nFirst, Rotate to determine your current position. \r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nThink about dividing the arena in quadrants\r\n\n ";
                }

                if (App.model.currentChallenge.name == "Configuration")
                {
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nFirst, Rotate to determine your current position. \r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nThink back to the locations of the pillars on the map\r\n\n ";
                }

                if (App.model.currentChallenge.name == "Map use")
                {
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nLook at your map and formulate a plan \r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nDead ends can serve as reference points\r\n\n ";
                }

                if (App.model.currentChallenge.name == "Orientation")
                {
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nImagine a compass pointing towards the stone while moving. \r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nWhen makin a turn, think about the pointer on the compass.\r\n\n";
                }

                if (App.model.currentChallenge.name == "Landmarks")
                {
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nOnly remember directions and pictures.\r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nDo not focus on remembering the order of pictures.n\r\n\n ";
                }

                if (App.model.currentChallenge.name == "Navigation")
                {
                    ui["GameHUD/GameTipsBackground/GameTipsText"].text.text = " <color=#30B2DDFF>Tip 1:</color>\r\n\nFormulate a mental list of directions.\r\n\n <color=#30B2DDFF>Tip 2:</color>\r\n\nFocus on remembering the order of turns. \r\n\n ";
                }


                break;
        }
    }

    /// <summary>
    /// The summary comes from App.model.currentSession, its roundResults and blockIndex, so the
    /// session must still be in the model when this is called; sessionResult supplies only the
    /// percentage.
    /// </summary>
    public void ShowResults(SessionResult sessionResult) // Shows the results and (re)seting some variables for the next game
    {
        // Show(Results) hides every other page first, and the cursor is released afterwards so the
        // result button can be clicked.
        Show(UIPage.Results);
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        var sess = App.model.currentSession;
        var sb = new System.Text.StringBuilder();

        sb.Append("Overzicht:\n");
        var roundNumber = 1;

        // One line per round, numbered from 1: results 3, -1 and 2 give " Ronde 1= 3 punten", "
        // Ronde 2= -1 punten" and " Ronde 3= 2 punten" under "Overzicht:". An empty list leaves
        // only the header and a blank line.
        foreach (var roundResult in sess.roundResults)
        {
            sb.AppendFormat(" Ronde {0}= {1} punten\n", roundNumber++, roundResult);
        }

        sb.AppendLine();

        ui["ResultMenu"].show(true);
        ui["ResultMenu/ResultPanel/Message"].text.text = sb.ToString();
        ui["ResultMenu/Button"].onClick(() =>
        {
            ResultsUI.isReset = true;
            Show(UIPage.PostTrainingTips);
        });
        ui["ResultMenu/Title"].text.text = "Resultaten";
        // The level is shown one-based, so blockIndex 0 appears as 1.
        ui["ResultMenu/ResultPanel/ResultGraph/CurrentLevel"].text.text = string.Format("{0}", 1 + sess.blockIndex);

        // percentage is scaled to a whole percent, so 0.876 becomes 88. The level is stored next
        // to it as the same one-based number shown in CurrentLevel.
        ResultsUI.DisplayResultScore = Mathf.RoundToInt(sessionResult.percentage * 100);
        ResultsUI.CurrentLevelTxt = 1 + sess.blockIndex;
    }

    /// <summary>
    /// Turns the two known service codes into Dutch messages and shows any other string unchanged.
    /// Unlike Show, it hides no other page: the error panel appears alongside whatever is open, and
    /// its close button hides only the panel.
    /// </summary>
    private void ShowError(string error) // Shows error messages
    {
        switch (error)
        {
            case "INVALID_CREDENTIALS":
                error = "Geen geldige login gegevens. Controleer je email adres en wachtwoord.";
                break;

            case "INVALID_TOKEN":
                error = "Je sessie is verlopen. Log opnieuw in.";
                break;
        }

        ui["ErrorPanel"].show(true);
        ui["ErrorPanel/Panel/Message"].text.text = error;
        ui["ErrorPanel/Panel/CloseButton"]
            .onClick(() => ui["ErrorPanel"].hide());
    }

    /// <summary>
    /// Fills up to three game buttons from the challenge list for the user's perspective; with
    /// fewer challenges, the extra containers keep their previous content. A click records the
    /// challenge and progress, opens the difficulty page and then wires the nine level buttons, so
    /// they always start the challenge clicked last.
    /// </summary>
    private void showTrainingSelection()
    {
        // These tabs mirror the start, education and help menus, so the user can move between
        // those pages from any of them.
        ui["TrainingSelect"].show(true);
        ui["TrainingSelect/TrainingSelectTab/TrainingSelect_Educatie"].onClick(() => Show(UIPage.EducatieMenu));
        ui["TrainingSelect/TrainingSelectTab/TrainingSelect_Hulp"].onClick(() => Show(UIPage.HulpMenu));
        ui["TrainingSelect/TrainingSelectTab/TrainingSelect_Afsluiten"].onClick(() => Application.Quit());

        var usr = App.model.currentUser;

        // AlloCentric users get alloChallenges; every other perspective value falls back to
        // egoChallenges.
        var Challenges = usr.perspective == UserPerspective.AlloCentric
            ? App.model.content.alloChallenges
            : App.model.content.egoChallenges;

        // The container names fix the order on screen: the first challenge in the list goes into
        // GameContainerTypeI, the second into TypeII and the third into TypeIII.
        var panel = ui["TrainingSelect/TrainingSelectionPanel"];
        var PanelContainers = new[]
        {
            "GameContainerTypeI", "GameContainerTypeII", "GameContainerTypeIII"
        };

        for (var i = 0; i < PanelContainers.Length && i < Challenges.Length; i++)
        {
            var challenge = Challenges[i];
            // challenge and blockProgress are declared inside the loop, so each button's handler
            // captures its own values; without a progress record the level stays 0.
            var blockProgress = 0;
            if (usr.blockProgress != null)
            {
                // Indexed by the numeric value of challenge.type, not by the loop position, so the
                // array has to be long enough for every type value used.
                blockProgress = usr.blockProgress[(int)challenge.type];
            }

            var gameButton = panel[PanelContainers[i]];

            // Sequence of Locomotor decisions
            if (challenge.name == "Navigation")
            {
                // Each known name sets the icon, title and subtitle of the button; the checks are
                // separate ifs, and at most one can match a given name.
                gameButton["Button"].image.sprite = egonav;
                gameButton["Button"].text.text = "Volgorde van Afslagen";
                gameButton["Button/Subscript"].text.text = "Onthoud een reeks afslagen";
            }

            // Sense of Direction
            if (challenge.name == "Orientation")
            {
                gameButton["Button"].image.sprite = egoori;
                gameButton["Button"].text.text = "Richtingsgevoel";
                gameButton["Button/Subscript"].text.text = "Behoud uw oriëntatie ten opzichte van het startpunt van een route";
            }

            // Landmarks and Routes
            if (challenge.name == "Landmarks")
            {
                gameButton["Button"].image.sprite = egoldm;
                gameButton["Button"].text.text = "Herkenningspunten en Afslagen";
                gameButton["Button/Subscript"].text.text = "Onthoud afslag richtingen bij herkenningspunten";
            }

            // Locations and Places
            if (challenge.name == "Configuration")
            {
                gameButton["Button"].image.sprite = allocfg;
                gameButton["Button"].text.text = "Volgorde en Plekken";
                gameButton["Button/Subscript"].text.text = "Bezoek locaties in een bepaalde volgorde";
            }

            // Distal Landmarks
            if (challenge.name == "Distal")
            {
                gameButton["Button"].image.sprite = allodst;
                gameButton["Button"].text.text = "Herkenningspunten";
                gameButton["Button/Subscript"].text.text = "Gebruik herkenningspunten om uw locatie te bepalen";
            }

            // Map Use
            if (challenge.name == "Map use")
            {
                gameButton["Button"].image.sprite = allomap;
                gameButton["Button"].text.text = "Gebruik van een Plattegrond";
                gameButton["Button/Subscript"].text.text = "Gebruik een plattegrond en vind de kortste route";
            }

            gameButton["Button"].onClick(() =>
            {
                // Both fields are written before Show(Training_Difficulty) because
                // showTraining_Difficulty reads parseProgressblock to lock levels, and the
                // instruction page later reads parseCurrentChallenge.
                parseCurrentChallenge = challenge.name;
                parseProgressblock = blockProgress;
                Show(UIPage.Training_Difficulty);
                // The level buttons are wired only after the difficulty page is shown, again on
                // every game-button click; each sets LvlDifficultySelection before showing the
                // instructions and then registers that page's continue button.
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel1"].onClick(() =>
                {
                    LvlDifficultySelection = 0;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        // Starts a new Session at round 0 of block Mathf.Min(0, blocks.Length -
                        // 1), which is block 0 whenever the challenge has at least one block.
                        App.controller.Navigate(challenge, Mathf.Min(0, challenge.blocks.Length - 1), 0);});
                });
                // Levels 2 to 9 repeat the pattern with indexes 1 to 8, and Mathf.Min caps each at
                // the last block: level 9, index 8, on a challenge with 6 blocks starts block 5.
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel2"].onClick(() =>
                {
                    LvlDifficultySelection = 1;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(1, challenge.blocks.Length - 1), 0);});                        
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel3"].onClick(() =>
                {
                    LvlDifficultySelection = 2;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(2, challenge.blocks.Length - 1), 0);});                        
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel4"].onClick(() =>
                {
                    LvlDifficultySelection = 3;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(3, challenge.blocks.Length - 1), 0);});                        
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel5"].onClick(() =>
                {
                    LvlDifficultySelection = 4;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(4, challenge.blocks.Length - 1), 0);});
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel6"].onClick(() =>
                {
                    LvlDifficultySelection = 5;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(5, challenge.blocks.Length - 1), 0);});
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel7"].onClick(() =>
                {
                    LvlDifficultySelection = 6;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(6, challenge.blocks.Length - 1), 0);});                        
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel8"].onClick(() =>
                {
                    LvlDifficultySelection = 7;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(7, challenge.blocks.Length - 1), 0);});                        
                });
                ui["Training_Difficulty/Training_DifficultyPanel/TrainingDiffMainPanel/Left/SelectLevel9"].onClick(() =>
                {
                    LvlDifficultySelection = 8;
                    Show(UIPage.TaskInstructionsMenu);
                    ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                    {
                        App.model.currentSession = new Session(); // Start de fictive test sessie.
                        App.controller.Navigate(challenge, Mathf.Min(8, challenge.blocks.Length - 1), 0);});                        
                });
            });  
        }
    }

    /// <summary>
    /// The direct-play path from the main menu offers no choice of level; each game starts at the
    /// user's recorded level. Clicking a game shows its instructions, then the single progress bar
    /// page, and only that page's Button_toGame creates the Session and navigates.
    /// </summary>
    private void showGameSelection()
    {
        var usr = App.model.currentUser;

        ui["GameMenu"].show(true);
        ui["GameMenu/Button_toMainMenu"].onClick(() => Show(UIPage.MainMenu));

        var panel = ui["GameMenu/Panel"];
        var challengeButtons = new[]
        {
            "GameContainerTypeI", "GameContainerTypeII", "GameContainerTypeIII"
        };

        var Challenges = usr.perspective == UserPerspective.AlloCentric
            ? App.model.content.alloChallenges
            : App.model.content.egoChallenges;

        // Only the first three challenges get a button, and the loop stops early if the list is
        // shorter.
        for (var i = 0; i < challengeButtons.Length && i < Challenges.Length; i++)
        {
            var challenge = Challenges[i];
            var blockProgress = 0;
            if (usr.blockProgress != null)
            {
                blockProgress = usr.blockProgress[(int)challenge.type];
            }

            var gameButton = panel[challengeButtons[i]];
            // The level is shown one-based, so a stored progress of 0 reads "Huidig Niveau: 1".
            gameButton["Progress"].text.text = string.Format("Huidig Niveau: {0}", blockProgress + 1);

            // Sequence of Locomotor decisions
            if (challenge.name == "Navigation")
            {
                gameButton["StartButton"].image.sprite = egonav;
                gameButton["Title"].text.text = "Volgende van Afslagen";
            }

            // Sense of Direction
            if (challenge.name == "Orientation")
            {
                gameButton["StartButton"].image.sprite = egoori;
                gameButton["Title"].text.text = "Richtingsgevoel";
            }

            // Landmarks and Routes
            if (challenge.name == "Landmarks")
            {
                gameButton["StartButton"].image.sprite = egoldm;
                gameButton["Title"].text.text = "Herkenningspunten en Afslagen";
            }

            // Configurations (Locations and Places
            if (challenge.name == "Configuration")
            {
                gameButton["StartButton"].image.sprite = allocfg;
                gameButton["Title"].text.text = "Volgorde en Plekken";
            }

            // Distal Landmarks
            if (challenge.name == "Distal")
            {
                gameButton["StartButton"].image.sprite = allodst;
                gameButton["Title"].text.text = "Herkenningspunten";
            }

            // Map Use
            if (challenge.name == "Map use")
            {
                gameButton["StartButton"].image.sprite = allomap;
                gameButton["Title"].text.text = "Gebruik van een Plattegrond";
            }

            // Records the challenge name for the instruction and progress pages before they are
            // shown; parseProgressblock is left unchanged on this path.
            gameButton["StartButton"].onClick(() =>
            {
                parseCurrentChallenge = challenge.name;

                Show(UIPage.TaskInstructionsMenu);
                // showTaskInstructionsMenu leaves its continue button unwired, so where it leads
                // depends on which selection path showed the page; here it opens the single
                // progress bar page.
                ui["TaskInstructionsMenu/Button_toTaskProgressMenu"].onClick(() =>
                {
                    // The single progress bar flag is raised before its page is shown, then
                    // lowered with its score reset to 0 just before the game starts.
                    SingleProgressBarRun.SingleProgressBarActive = true;
                    Show(UIPage.TaskProgressMenu);
                    ui["TaskProgressMenu/Button_toGame"].onClick(() =>
                    {
                        SingleProgressBarRun.instance.cur_Score = 0f;
                        SingleProgressBarRun.SingleProgressBarActive = false;
                        App.model.currentSession = new Session(); // Start de gekozen taak.
                        // Starts at the recorded level, capped at the last block: progress 5 on a
                        // challenge with 4 blocks starts block 3, round 0.
                        App.controller.Navigate(challenge, Mathf.Min(blockProgress, challenge.blocks.Length - 1), 0);
                    });
                });
            });
        }
    }

    /// <summary>
    /// Reads both input fields as typed and hands them to App.service.Login; the callback opens the
    /// start menu on success or passes the error code to ShowError.
    /// </summary>
    private void clickedLogin()
    {
        var username = ui["LoginMenu/LoginPanel/UsernameInputField"].getComponent<InputField>().text;
        var password = ui["LoginMenu/LoginPanel/PasswordInputField"].getComponent<InputField>().text;

        App.service.Login(username, password, (succes, error) =>
        {
            if (succes)
            {
                Show(UIPage.StartMenu);
            }
            else
            {
                ShowError(error);
            }
        });
    }

    /// <summary>
    /// Relies on parseProgressblock having been set by the game button beforehand. It only styles
    /// LevelButtons; the click handlers for the SelectLevel buttons are registered by
    /// showTrainingSelection after this returns.
    /// </summary>
    private void showTraining_Difficulty() // Pre-game difficulty selection menu
    {
        ui["Training_Difficulty"].show(true);
        // The Training tab reopens this same page; the back button returns to training selection.
        ui["Training_Difficulty/Training_DifficultyTab/Training_Difficulty_Training"].onClick(() => Show(UIPage.Training_Difficulty));
        ui["Training_Difficulty/Training_DifficultyTab/Training_Difficulty_Educatie"].onClick(() => Show(UIPage.EducatieMenu));
        ui["Training_Difficulty/Training_DifficultyTab/Training_Difficulty_Hulp"].onClick(() => Show(UIPage.HulpMenu));
        ui["Training_Difficulty/Training_DifficultyTab/Training_Difficulty_Afsluiten"].onClick(() => Application.Quit());
        ui["Training_Difficulty/Training_DifficultyPanel/MenuPanelTitle/BackButton"].onClick(() => Show(UIPage.TrainingSelect));

        // Debugging
        Debug.Log("the select challenge = " + parseCurrentChallenge);
        Debug.Log("the corresponding BlockProgress = " + parseProgressblock);

        // Exactly one of the three ifs applies to each index. With parseProgressblock at 2,
        // buttons 0 and 1 are open and white, button 2 is open and yellow, and button 3 onward are
        // locked.
        for (int B = 0; B < LevelButtons.Length; B++)
        {
            if (B > parseProgressblock)
            {
                LevelButtons[B].interactable = false;
                LevelButtons[B].GetComponent<Image>().color = Color.white;
                LevelButtons[B].GetComponent<Image>().sprite = LevelLocked;
            }

            if (B == parseProgressblock)
            {
                LevelButtons[B].interactable = true;
                LevelButtons[B].GetComponent<Image>().color = Color.yellow;
                LevelButtons[B].GetComponent<Image>().sprite = LevelOpen;
            }

            if (B < parseProgressblock)
            {
                LevelButtons[B].interactable = true;
                LevelButtons[B].GetComponent<Image>().color = Color.white;
                LevelButtons[B].GetComponent<Image>().sprite = LevelOpen;
            }
        }
    }

    /// <summary>
    /// Labels the three progress buttons from the first three challenges of the user's perspective
    /// and, on click, sets ProgressBarRun's target score. It indexes Challenges[0] to [2] directly,
    /// so the list must hold at least three challenges.
    /// </summary>
    private void showProgressMenu()
    {
        ui["ProgressMenu"].show(true);
        ui["ProgressMenu/Button_toMainMenu"].onClick(() => Show(UIPage.MainMenu));
        var usr = App.model.currentUser;
        var progress = usr.blockProgress ?? new int[6]; // no progress record: level 1, as above

        var Challenges = usr.perspective == UserPerspective.AlloCentric
          ? App.model.content.alloChallenges
          : App.model.content.egoChallenges;

        for (var i = 0; i < 3 && i < Challenges.Length; i++)
        {
            var challenge = Challenges[i];
            var blockProgress = 0;
            if (usr.blockProgress != null)
            {
                blockProgress = usr.blockProgress[(int)challenge.type];
            }
        }

        // Each label starts as the raw challenge name and is replaced by an English label only
        // when the expected name sits in that slot; a name in any other slot keeps the raw name.
        ui["ProgressMenu/Button_Game1"].text.text = Challenges[0].name;
        ui["ProgressMenu/Button_Game2"].text.text = Challenges[1].name;
        ui["ProgressMenu/Button_Game3"].text.text = Challenges[2].name;


        // Locations and Places
        if (Challenges[0].name == "Configuration")
        {
            ui["ProgressMenu/Button_Game1"].text.text = "local objects";
        }

        // Sequence of Locomotor decisions
        if (Challenges[0].name == "Navigation")
        {
            ui["ProgressMenu/Button_Game1"].text.text = "sequence of turns";
        }

        // Distal Landmarks
        if (Challenges[1].name == "Distal")
        {
            ui["ProgressMenu/Button_Game2"].text.text = "distant objects";
        }

        // Sense of Direction
        if (Challenges[1].name == "Orientation")
        {
            ui["ProgressMenu/Button_Game2"].text.text = "senso of direction";
        }

        // Map Use
        if (Challenges[2].name == "Map use")
        {
            ui["ProgressMenu/Button_Game3"].text.text = "using maps";
        }

        // Landmarks and Routes
        if (Challenges[2].name == "Landmarks")
        {
            ui["ProgressMenu/Button_Game3"].text.text = "pictures and turns";
        }

        ui["ProgressMenu/Button_Game1"].onClick(() =>
        {
            Debug.Log(progress[(int)Challenges[0].type]);
            ProgressBarRun.instance.cur_Score = 0f;
            // Resets the bar's current score to 0 and sets its target from the stored level: index
            // 0 gives 0 * 23 + 8 = 8, and index 2 gives 54.
            ProgressBarRun.instance.display_Score = progress[(int)Challenges[0].type] * 23 + 8;
        });

        // Game2 and Game3 use the same formula with Challenges[1] and Challenges[2]; when the user
        // had no record, these handlers keep reading the zero array created when the menu was
        // shown.
        ui["ProgressMenu/Button_Game2"].onClick(() =>
        {
            ProgressBarRun.instance.cur_Score = 0f;
            ProgressBarRun.instance.display_Score = progress[(int)Challenges[1].type] * 23 + 8;
        });

        ui["ProgressMenu/Button_Game3"].onClick(() =>
        {
            ProgressBarRun.instance.cur_Score = 0f;
            ProgressBarRun.instance.display_Score = progress[(int)Challenges[2].type] * 23 + 8;
        });
    }

    /// <summary>
    /// Fills the title, goal text and three text and image panels of the instruction page for
    /// parseCurrentChallenge. Its continue button is not wired here; both selection paths register
    /// it right after Show returns.
    /// </summary>
    private void showTaskInstructionsMenu()
    {
        Debug.Log(LvlDifficultySelection);
        // The back button always leads to the difficulty page, whichever menu opened these
        // instructions.
        ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Static_Goal/Button_toMenu"].onClick(() => Show(UIPage.Training_Difficulty));
        ui["TaskInstructionsMenu"].show(true);
        // The raw name stays as the title only when it matches none of the six names, as with the
        // initial "empty".
        ui["TaskInstructionsMenu/Title"].text.text = parseCurrentChallenge;

        // Sequence of Locomotor decisions
        if (parseCurrentChallenge == "Navigation")
        {
            // Each recognised name sets the title, the goal, three panel texts and three images;
            // an unrecognised name leaves the texts and images of the previous challenge.
            ui["TaskInstructionsMenu/Title"].text.text = "Volgende van Afslagen";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_ego_seq;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_ego_seq_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_ego_seq_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_ego_seq_3;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_ego_seq_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_ego_seq_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_ego_seq_3;
        }

        // Sense of Direction
        if (parseCurrentChallenge == "Orientation")
        {
            ui["TaskInstructionsMenu/Title"].text.text = "Richtingsgevoel";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_ego_pts;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_ego_pts_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_ego_pts_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_ego_pts_3;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_ego_pts_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_ego_pts_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_ego_pts_3;
        }

        // Landmarks and Routes
        if (parseCurrentChallenge == "Landmarks")
        {
            ui["TaskInstructionsMenu/Title"].text.text = "Herkenningspunten en Afslagen";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_ego_lm;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_ego_lm_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_ego_lm_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_ego_lm_3;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_ego_lm_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_ego_lm_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_ego_lm_3;
        }

        // Locations and Places
        if (parseCurrentChallenge == "Configuration")
        {
            ui["TaskInstructionsMenu/Title"].text.text = "Volgorde en Plekken";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_allo_loc;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_allo_loc_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_allo_loc_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_allo_loc_3;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_allo_loc_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_allo_loc_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_allo_loc_3;
        }

        // Distal Landmarks
        if (parseCurrentChallenge == "Distal")
        {
            ui["TaskInstructionsMenu/Title"].text.text = "Herkenningspunten";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_allo_dist;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_allo_dist_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_allo_dist_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_allo_dist_3;

            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_allo_dist_1;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_allo_dist_2;
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_allo_dist_3;
        }


        // Map Use
        if (parseCurrentChallenge == "Map use")
        {
            ui["TaskInstructionsMenu/Title"].text.text = "Gebruik van een Plattegrond";
            ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_Goals/Instruction_Dynamic_Goal/Text"].text.text = GText_allo_map;

            // Map use (LvlDifficultySelection, ID instructions, do not change!)
            if (LvlDifficultySelection < 3)
            {
                // Tiers by zero-based level: 0 to 2 use the first set, 3 to 5 the second and 6 and
                // above the third, so LvlDifficultySelection 4 picks the second. Only the training
                // path writes that field, so after game selection it holds the last level chosen
                // there, or 0.
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_allo_map_1_1;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_allo_map_2_1;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_allo_map_3_1;

                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_allo_map_1;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_allo_map_2;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_allo_map_3;
            }
            if (LvlDifficultySelection < 6 && LvlDifficultySelection > 2)
            {
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_allo_map_1_2;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_allo_map_2_2;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_allo_map_3_2;

                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_allo_map_1;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_allo_map_2;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_allo_map_3;
            }
            if (LvlDifficultySelection > 5)
            {
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Instruct1/Instruct_Text1"].text.text = Gtext_allo_map_1_3;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Instruct2/Instruct_Text2"].text.text = Gtext_allo_map_2_3;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Instruct3/Instruct_Text3"].text.text = Gtext_allo_map_3_3;

                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel1/Image1/Instruct_Image1"].image.sprite = Inst_allo_map_1;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel2/Image2/Instruct_Image2"].image.sprite = Inst_allo_map_4;
                ui["TaskInstructionsMenu/Instruction_MainPanel/Instructions_SubPanels/InstructionPanel3/Image3/Instruct_Image3"].image.sprite = Inst_allo_map_5;
            }
        }

        ui["TaskInstructionsMenu/StartMenuTab/StartMenu_Training"].onClick(() => {});
        ui["TaskInstructionsMenu/StartMenuTab/StartMenu_Educatie"].onClick(() => Show(UIPage.EducatieMenu));
        ui["TaskInstructionsMenu/StartMenuTab/StartMenu_Hulp"].onClick(() => Show(UIPage.MainMenu));
        ui["TaskInstructionsMenu/StartMenuTab/StartMenu_Afsluiten"].onClick(() => Application.Quit());
    }

    /// <summary>
    /// Sets up the single progress bar page for parseCurrentChallenge: it resets the bar's current
    /// score, sets the target from that challenge's stored level and swaps in its icon. The slot
    /// used for each name, 0 for Navigation and Configuration, 1 for Orientation and Distal and 2
    /// for Landmarks and Map use, matches the slot showProgressMenu labels for that name.
    /// </summary>
    public void TaskProgressMenu()
    {
        ui["TaskProgressMenu"].show(true);
        var usr = App.model.currentUser;
        var progress = usr.blockProgress ?? new int[6]; // no progress record: level 1, as above

        var Challenges = usr.perspective == UserPerspective.AlloCentric
      ? App.model.content.alloChallenges
      : App.model.content.egoChallenges;

        for (var i = 0; i < 3 && i < Challenges.Length; i++)
        {
            var challenge = Challenges[i];
            var blockProgress = 0;
            if (usr.blockProgress != null)
            {
                blockProgress = usr.blockProgress[(int)challenge.type];
            }
        }

        // An unmatched name leaves the bar's scores and background unchanged.
        if (parseCurrentChallenge == "Navigation")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            // Same scale as the progress menu: stored level 1 gives 1 * 23 + 8 = 31, and no record
            // at all gives 8.
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[0].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = egonav;
        }

        if (parseCurrentChallenge == "Orientation")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[1].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = egoori;
        }

        if (parseCurrentChallenge == "Landmarks")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[2].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = egoldm;
        }

        if (parseCurrentChallenge == "Configuration")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[0].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = allocfg;
        }

        if (parseCurrentChallenge == "Distal")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[1].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = allodst;
        }

        if (parseCurrentChallenge == "Map use")
        {
            SingleProgressBarRun.instance.cur_Score = 0f;
            SingleProgressBarRun.instance.display_Score = progress[(int)Challenges[2].type] * 23 + 8;
            ui["TaskProgressMenu/TaskProgressBackground"].image.sprite = allomap;
        }
    }

    /// <summary>
    /// Chooses which Map use HUD text is visible from Controller.MapViewMode: A for Splitscreen, B
    /// for SplitscreenHidePlayer and neither for MinimapFirst. Any other mode string leaves both as
    /// they were; the MapUseText parent itself is shown by Show(Gameplay) only for Map use.
    /// </summary>
    public void MapUse_instructions()
    {
        Debug.Log("runscript MapUse_instructions");
        if (Controller.MapViewMode == "Splitscreen")
        {
            ui["GameHUD/MapUseText/MapUseTextA"].show(true);
            ui["GameHUD/MapUseText/MapUseTextB"].hide();
        }
        if (Controller.MapViewMode == "SplitscreenHidePlayer")
        {
            ui["GameHUD/MapUseText/MapUseTextA"].hide();
            ui["GameHUD/MapUseText/MapUseTextB"].show(true);
        }
        if (Controller.MapViewMode == "MinimapFirst")
        {
            ui["GameHUD/MapUseText/MapUseTextA"].hide();
            ui["GameHUD/MapUseText/MapUseTextB"].hide();
        }
    }


    /// <summary>
    /// Spawns a point-loss instance under UI_Canvas, fires the left, right and text triggers on its
    /// children, schedules its removal and sets the loseCoin tune. The three children must exist
    /// under the names used, or the Find chain fails before any trigger is set.
    /// </summary>
    public void Animate_PointDown()
    {
        GameObject go = Instantiate(PointDown_prefab);
        // Passing false keeps the prefab's local layout relative to the canvas instead of keeping
        // its world position.
        go.transform.SetParent(UI_Canvas.transform, false);

        PointDown_Anim_prefab_L = go.transform.Find("PointDown_L").gameObject.GetComponent<Animator>();
        PointDown_Anim_prefab_R = go.transform.Find("PointDown_R").gameObject.GetComponent<Animator>();
        PointDown_Anim_prefab_M = go.transform.Find("PointDown_M").gameObject.GetComponent<Animator>();

        PointDown_Anim_prefab_L.SetTrigger("PointDownLeftTrigger");
        PointDown_Anim_prefab_R.SetTrigger("PointDownRightTrigger");
        PointDown_Anim_prefab_M.SetTrigger("PointDownTextTrigger");

        // The delayed Destroy removes the whole instance after two seconds, so each call cleans up
        // its own copy even when several calls overlap.
        Destroy(go, 2f);
        AudioSystem.PlayTune = "loseCoin";
    }

    /// <summary>
    /// Same visuals as Animate_PointDown, but AudioSystem.PlayTune is left untouched, so no tune is
    /// set.
    /// </summary>
    public void Animate_PointDown_silent()
    {
        GameObject go = Instantiate(PointDown_prefab);
        go.transform.SetParent(UI_Canvas.transform, false);

        PointDown_Anim_prefab_L = go.transform.Find("PointDown_L").gameObject.GetComponent<Animator>();
        PointDown_Anim_prefab_R = go.transform.Find("PointDown_R").gameObject.GetComponent<Animator>();
        PointDown_Anim_prefab_M = go.transform.Find("PointDown_M").gameObject.GetComponent<Animator>();

        PointDown_Anim_prefab_L.SetTrigger("PointDownLeftTrigger");
        PointDown_Anim_prefab_R.SetTrigger("PointDownRightTrigger");
        PointDown_Anim_prefab_M.SetTrigger("PointDownTextTrigger");

        Destroy(go, 2f);
    }


    /// <summary>
    /// One-point feedback: the Animator of the child Point_Up_image is fetched before
    /// OnePointUpTrigger is set, the instance is removed after two seconds and PlayTune is set to
    /// oneCoin.
    /// </summary>
    public void PointUp_Animation()
    {
        Debug.Log("played via PointUp_Animation");
        GameObject go = Instantiate(PointUp_prefab);
        go.transform.SetParent(UI_Canvas.transform, false);

        PointUp_Anim_prefab = go.transform.Find("Point_Up_image").gameObject.GetComponent<Animator>();
        PointUp_Anim_prefab.SetTrigger("OnePointUpTrigger");
        Destroy(go, 2f);

        AudioSystem.PlayTune = "oneCoin";
    }

    /// <summary>
    /// Same pattern as PointUp_Animation, using the TwoPointUp prefab, its 2Point_Up_image child,
    /// TwoPointUpTrigger and the twoCoin tune.
    /// </summary>
    public void TwoPointUp_Animation()
    {
        GameObject go = Instantiate(TwoPointUp_prefab);
        go.transform.SetParent(UI_Canvas.transform, false);

        TwoPointUp_Anim_prefab = go.transform.Find("2Point_Up_image").gameObject.GetComponent<Animator>();
        TwoPointUp_Anim_prefab.SetTrigger("TwoPointUpTrigger");
        Destroy(go, 2f);

        AudioSystem.PlayTune = "twoCoin";
    }
}
