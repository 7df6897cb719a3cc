/*
 * Runs the screen flow of a disc-throwing range. It fades NGUI panels in and out with DOTween
 * tweens, swaps cameras, audio listeners and music between menu and play, plays the animated
 * result screen after a hole, and runs scripted tutorials that move a hand sprite while driving
 * the thrower's animator and the camera. Almost every method first reads peli.state, and many
 * rewrite it, so that one shared Range.State value decides which transitions may run and which
 * button handlers do anything. Button and game events arrive through static events subscribed in
 * OnEnable, and the class raises its own static events (restart, reset hole, new round hole, coin
 * update) for other listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DG.Tweening;

public class Rangevalikot : MonoBehaviour
{
	//Hallitsee eri osioiden ja näkymien siirtymistä
	Range peli;
	
	/// <summary>
	/// StartHole enables peliAudio and disables menuAudio, and valikkoon does the reverse, so after
	/// either one runs just one of the two listeners is on.
	/// </summary>
	[SerializeField]
	AudioListener menuAudio, peliAudio;
	
	/// <summary>
	/// The tutorials change pelaajakamera's x angle and pelaaja's y angle by 5 degrees and back.
	/// ShowRoundScore and valikkoon disable the Camera on pelaajakamera, and BackToMenu switches
	/// pelaaja off and on to reset it.
	/// </summary>
	[SerializeField]
	Transform pelaaja, pelaajakamera;
	
	/// <summary>
	/// Holds the thrown discs that BackToMenu destroys. It also gives the wear update and
	/// owned-disc redraw that run when play is left.
	/// </summary>
	[SerializeField]
	Rangekiekot kiekot;
	
	/// <summary>
	/// The tutorial coroutines drive this thrower directly: its handedness, tutorial start and stop
	/// hooks, angle slider, wind label and animator.
	/// </summary>
	[SerializeField]
	RangeThrowControl thrower;
	
	/// <summary>
	/// valikko is the main menu that valikkoon, peliin, the loading-screen methods and
	/// BackFromLeaderboard fade in and out.
	/// </summary>
	[SerializeField]
	UIPanel uiroot, valikko, ratavalinta;
	
	public UIPanel pelaajavalikko;
	
	[SerializeField]
	UIPanel kiekotvalikko;
	
	[SerializeField]
	UIGrid kiekotvalikkoUigrid;
	
	/// <summary>
	/// Enabled one frame after Start by StartKiekot. DiscBought re-aims it by setting its target x
	/// so a bought disc comes into view.
	/// </summary>
	[SerializeField]
	SpringPanel kiekotvalikkoSpringpanel;
	
	/// <summary>
	/// latausruutu is the loading cover. valikkoonruutu is the cover that BackToMenu fades in while
	/// it resets the scene behind it.
	/// </summary>
	[SerializeField]
	UIPanel kiekkokauppavalikko, kiekontiedotvalikko, ylavalikko, latausruutu, valikkoonruutu;
	
	[SerializeField]
	public UIProgressBar latauspalkki;
	
	/// <summary>
	/// Hole intro panel. OpenHole fades it in and StartHole deactivates it without a fade.
	/// </summary>
	[SerializeField]
	UIPanel introvalikko;
	
	[SerializeField]
	UILabel introvalikkoRata, introvalikkoVayla;
	
	[SerializeField]
	GameObject introvalikkoTulos;
	
	[SerializeField]
	UILabel introvalikkoTulosNimi, introvalikkoScore;
	
	/// <summary>
	/// In-play panel. Most transitions set its alpha directly instead of tweening it, and valikkoon
	/// deactivates it.
	/// </summary>
	[SerializeField]
	UIPanel pelivalikko;
	
	[SerializeField]
	UIPanel katisyysvalikko;
	
	/// <summary>
	/// Widgets of the handedness prompt. The instruction box fades out, the follow-up box and its
	/// arrow fade in, and CloseHandTutorialButtonClick flies the arrow to
	/// katisyysvalikkoJatkoohjeNuoliTransform.
	/// </summary>
	[SerializeField]
	UIWidget katisyysvalikkotausta, katisyysvalikkoOhjeikkuna, katisyysvalikkoJatkoohjeikkuna, katisyysvalikkoJatkoohjeNuoli;
	
	[SerializeField]
	Transform katisyysvalikkoJatkoohjeNuoliTransform;
	
	[SerializeField]
	UIPanel tutorialvalikko;
	
	/// <summary>
	/// StartHole activates just one of these: tutorialputt for a putt hole and tutorialthrow
	/// otherwise.
	/// </summary>
	[SerializeField]
	GameObject tutorialthrow, tutorialputt;
	
	/// <summary>
	/// Shared by every tutorial coroutine. tutorialKasi is the hand sprite, and tutorialKosketus is
	/// the touch ring that grows from 0.5 to 1 scale on a press and shrinks back on release. Each
	/// sequence resets their positions, scales and alpha before using them.
	/// </summary>
	[SerializeField]
	UIWidget tutorialAloitusohjeIkkuna, tutorialAloitusohjeJatkoikkuna, tutorialOhjeIkkuna, tutorialKasi, tutorialKosketus, tutorialHowToAimTeksti, tutorialHowToThrowTeksti, tutorialHowToPuttTeksti, tutorialIcon;
	
	[SerializeField]
	Transform tutorialIconTransform;
	
	/// <summary>
	/// Options popup. RestartButton clears it after a 0.25 s wait, and valikkoon deactivates it.
	/// </summary>
	[SerializeField]
	UIPanel optionspopup;
	
	/// <summary>
	/// How-to popup. Each how-to coroutine fades it out before its demo and deactivates it when the
	/// demo ends.
	/// </summary>
	[SerializeField]
	UIPanel howtoplaypopup;
	
	[SerializeField]
	UIPanel ilmoitukset;
	
	/// <summary>
	/// Single-hole result panel, moved only along x. It is parked on the right at the background
	/// width plus 50, slid in to 0, and slid out to minus that width minus 50.
	/// </summary>
	[SerializeField]
	UIPanel tulosvalikko;
	
	[SerializeField]
	UILabel tulosteksti;
	
	/// <summary>
	/// TulostaustaStart sizes tulostausta to the screen width in a layout 720 units high. That
	/// width also sets where the result panel parks off screen.
	/// </summary>
	[SerializeField]
	UISprite tulostausta, tulostahdet;
	
	[SerializeField]
	UIWidget tuloskolikot;
	
	[SerializeField]
	UILabel tuloskolikkomaara;
	
	/// <summary>
	/// Tap-to-skip hint on the result panel. It is sized with tulostausta and faded in only after
	/// the panel has slid in.
	/// </summary>
	[SerializeField]
	UIWidget tulostaptoskip;
	
	/// <summary>
	/// Round result table shown by ShowRoundScore. Its alpha is reset when BackToMenu leaves a
	/// round.
	/// </summary>
	[SerializeField]
	UIPanel tuloksettaulukko;
	
	[SerializeField]
	UILabel tuloksettaulukkoRata;
	
	[SerializeField]
	UIWidget tuloksetBackToMenuNappi;
	
	[SerializeField]
	UILabel tuloksetkolikkomaara;
	
	[SerializeField]
	UIPanel leaderboardvalikko;
	
	[SerializeField]
	UIPanel leaderboardGameservicesPopup;
	
	/// <summary>
	/// Shown by RangeUudestaan in place of the in-play panel. OpenHole, RestartHole and BackToMenu
	/// hide it again.
	/// </summary>
	[SerializeField]
	UIWidget rangeuudestaan;
	
	/// <summary>
	/// Turned on at the start of menu transitions and result sequences, and turned off at their
	/// end.
	/// </summary>
	[SerializeField]
	GameObject ruutuCollider;
	
	public UIProgressBar powerPalkki, techniquePalkki, puttingPalkki;
	
	/// <summary>
	/// Advert panel that Mainos activates and fades in.
	/// </summary>
	[SerializeField]
	UIPanel fullVersion;
	
	/// <summary>
	/// Filled by Mainos from the downloaded line before the fullVersion panel fades in.
	/// </summary>
	[SerializeField]
	UILabel mainosProsentti, mainosTeksti;
	
	/// <summary>
	/// Rebuilt in each BackToMenu branch from the objects tagged kamera, whose cameras are then
	/// switched off.
	/// </summary>
	List<GameObject> kamerat;
	
	/// <summary>
	/// Set by ShowRoundScore to the object tagged kierrosvalmis, or to null when none is found.
	/// BackToMenu clears it again.
	/// </summary>
	public GameObject kierrosvalmisKamera;
	
	/// <summary>
	/// Enabled together with kiekkoTausta when play starts and disabled in valikkoon, so disc
	/// centring runs only during play.
	/// </summary>
	public UICenterOnChild kiekkoValintaUiCenterOnChild;
	public GameObject kiekkoTausta;
	
	public startButton startHoleNappi;
	[SerializeField]
	UIWidget startHoleNappiUiwidget;
	
	public startRoundButton startRoundNappi;
	[SerializeField]
	UIWidget startRoundNappiUiwidget;
	
	public UIWidget usediscNappi;
	
	/// <summary>
	/// Tab toggles. StartHole, RestartHole, peliin, valikkoon and DiscBought each select the discs
	/// tab by turning myDiscsToggle on and myAttributesToggle off.
	/// </summary>
	public UIToggle myAttributesToggle, myDiscsToggle;
	
	/// <summary>
	/// Parent of the disc model in the info panel. DiscInfoButton clears it and places one new
	/// instance under it.
	/// </summary>
	public Transform kiekontiedotKiekkoTransform;
	
	[SerializeField]
	Transform tuuliNuoli;
	
	/// <summary>
	/// BackToMenu shows holeTiedot and OpenHole hides it.
	/// </summary>
	[SerializeField]
	GameObject holeTiedot, roundTiedot;
	/// <summary>
	/// Set in DiscInfoButton to the last object found with the paino and vari tags. When none is
	/// found, the old value stays.
	/// </summary>
	UILabel kiekonPaino;
	UISprite kiekonVari;
	/// <summary>
	/// Effect objects that are activated at a set moment: the purchase effect in DiscBought, and
	/// star1Effect to star3Effect one by one as HoleComplete reveals stars.
	/// </summary>
	[SerializeField]
	GameObject buyDiscEffect, star1Effect, star2Effect, star3Effect;
	
	[SerializeField]
	UILabel pelaajavalikkoHoleRata, pelaajavalikkoHole;
	[SerializeField]
	UISprite pelaajavalikkoTahdet;
	[SerializeField]
	UILabel pelaajavalikkoRoundRata, pelaajavalikkoRoundHoles, pelaajavalikkoRoundRecord;
	
	[SerializeField]
	buyDiscButton ostaKiekkoNappi;
	
	/// <summary>
	/// courseNumberTemp and holeNumberTemp are passed to OnRestart. kolikoita is shown on both
	/// result screens and set back to 0 once a hole result ends.
	/// </summary>
	int courseNumberTemp, holeNumberTemp, tahdetTemp, aiemmatTahdet, kolikoita;
	UIWidget lukkoTemp;
	UISprite lukkokuvaTemp;
	UIWidget nappiTemp;
	
	int roundresultTemp;
	
	/// <summary>
	/// The running HoleComplete enumerator, kept so TulosTapToSkip can pass the same instance to
	/// StopCoroutine. Start clears it.
	/// </summary>
	public IEnumerator holecomplete;
	
	/// <summary>
	/// Handlers return an IEnumerator that HoleComplete starts with StartCoroutine, passing the
	/// throw count. Invoking a multicast delegate that returns a value yields only the last
	/// handler's result, so with several subscribers only that one enumerator is started.
	/// </summary>
	public delegate IEnumerator NewRoundHole(int heitot);
	public static event NewRoundHole OnNewRoundHole;
	
	/// <summary>
	/// Raised with no arguments: after a hole result, during each BackToMenu branch, after a round
	/// hole's text, and when a result is skipped. Each time the screen is covered or cleared first.
	/// </summary>
	public delegate void ResetHole();
	public static event ResetHole OnResetHole;
	
	/// <summary>
	/// Handlers return an IEnumerator that RestartButton starts, passing the stored course and hole
	/// numbers.
	/// </summary>
	public delegate IEnumerator Restart(int ratanumero , int vaylanumero);
	public static event Restart OnRestart;
	
	public delegate void UpdateStars();
	public static event UpdateStars OnUpdateStars;
	
	public delegate void SaveStars();
	public static event SaveStars OnSaveStars;
	
	/// <summary>
	/// Raised by ShowRoundScore with the current kolikoita.
	/// </summary>
	public delegate void UpdateKolikot(int amount);
	public static event UpdateKolikot OnUpdateKolikot;
	
	/// <summary>
	/// Music player. FadeToVolume(0, 1) fades the music out when a hole opens, FadeToVolume(1, 0)
	/// restores full volume at once, and TriggerPlaylistClip switches between the result and title
	/// tracks.
	/// </summary>
	[SerializeField]
	private PlaylistController musiikki;
	
	//_____________________________________________________________________________
	//Enable - start
	void OnEnable()
	{
		// Each subscription made here is undone in OnDisable, so disabling the component detaches
		// it from the buttons and from the thrower and disc events.
		howToAimButton.OnHowToAimButtonClick += HowToAimButton;
		howToThrowButton.OnHowToThrowButtonClick += HowToThrowButton;
		howToPuttButton.OnHowToPuttButtonClick += HowToPuttButton;
		discInfoButton.OnDiscInfoButton += DiscInfoButton;
		// Both disc-info buttons lead to the same handler, which takes the disc name.
		discInfoViewButton.OnDiscInfoViewButton += DiscInfoButton;
		
		// Press, release and click of the shop button are separate events. Press and release
		// toggle the disc panel's static-widget flag, and click opens the shop.
		discShopButton.OnOpenDiscShopButtonDown += OpenDiscShopButtonDown;
		discShopButton.OnOpenDiscShopButtonUp += OpenDiscShopButtonUp;
		discShopButton.OnOpenDiscShopButtonClick += OpenDiscShopButtonClick;
		
		Rangekiekot.OnDiscBought += DiscBought;
		
		// Several handlers here, such as RestartButton and BackToMenu, are iterator methods.
		// Calling one only builds an enumerator; none of its code runs until something steps it,
		// as StartCoroutine does.
		restartButton.OnRestart += RestartButton;
		backToMenuButton.OnBackToMenu += BackToMenu;
		
		// Hole results from the thrower arrive here and start the result coroutine.
		RangeThrowControl.OnHoleComplete += OnHoleComplete;
		
		openMyDiscsButton.OnOpenMyDiscsButton += OpenMyDiscsButton;
		
		backFromLeaderboardNappi.OnBackFromLeaderboard += BackFromLeaderboard;
	}
	
	//_____________________________________________________________________________
	//Disable - start
	void OnDisable()
	{
		howToAimButton.OnHowToAimButtonClick -= HowToAimButton;
		howToThrowButton.OnHowToThrowButtonClick -= HowToThrowButton;
		howToPuttButton.OnHowToPuttButtonClick -= HowToPuttButton;
		discInfoButton.OnDiscInfoButton -= DiscInfoButton;
		discInfoViewButton.OnDiscInfoViewButton -= DiscInfoButton;
		
		discShopButton.OnOpenDiscShopButtonDown -= OpenDiscShopButtonDown;
		discShopButton.OnOpenDiscShopButtonUp -= OpenDiscShopButtonUp;
		discShopButton.OnOpenDiscShopButtonClick -= OpenDiscShopButtonClick;
		
		Rangekiekot.OnDiscBought -= DiscBought;
		
		restartButton.OnRestart -= RestartButton;
		backToMenuButton.OnBackToMenu -= BackToMenu;
		
		RangeThrowControl.OnHoleComplete -= OnHoleComplete;
		
		openMyDiscsButton.OnOpenMyDiscsButton -= OpenMyDiscsButton;
		
		backFromLeaderboardNappi.OnBackFromLeaderboard -= BackFromLeaderboard;
		
		// The tutorial buttons are subscribed in StartHole, not in OnEnable. Removing a handler
		// that is not attached does nothing in C#, so these two lines have no effect when no
		// first-time prompt was shown.
		showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
		closeTutorialButton.OnCloseTutorialButtonClick -= CloseTutorial;
	}
	
	//_____________________________________________________________________________
	//Awake - start
	void Awake ()
	{
		// Initialises DOTween with recycling off, safe mode on and only errors logged, before
		// Start or any button creates a tween.
		DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);
		
		peli = GetComponentInParent<Range>();
	}
	
	//_____________________________________________________________________________
	//Start - start
	void Start ()
	{
		// Turns on immersive mode through the plugin's singleton before the first layout work.
		SA.Pattern.Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
		
 		// Sizes the result widgets after a 0.1 s delay, while the spring panel is enabled at the
 		// end of the first frame.
 		StartCoroutine(TulostaustaStart());
		
		// No result sequence is running yet, so TulosTapToSkip has nothing stored to stop.
		holecomplete = null;
		
		StartCoroutine(StartKiekot());
		
		// The handler is attached before the check starts so that it is already listening when the
		// result is delivered. It detaches itself after the first result.
		AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
		// Asks the native utility whether a fixed Android package is installed. Only a failed
		// check leads to the advert.
		SA.Pattern.Singleton<AndroidNativeUtility>.instance.CheckIsPackageInstalled("fi.sylanex.discgolfgame");
	}
	
	/// <summary>
	/// Starts the advert download only when the check did not succeed, then unsubscribes so later
	/// results from the same event do not start it again.
	/// </summary>
	private void OnPackageCheckResult(AN_PackageCheckResult res) {
		if(!res.IsSucceeded) {
			StartCoroutine(Mainos());
		}
		AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
 	}
	
	/// <summary>
	/// Downloads a comma-separated advert line. Field 0 is the discount number shown as "-N%".
	/// Field 1 is the text, where a literal backslash-n becomes a line break. On a reply with no
	/// comma (an empty one too) or a network error the panel still fades in with whatever labels
	/// it already has.
	/// </summary>
	IEnumerator Mainos() {
		// The request is kept in the www field. Yielding it suspends the coroutine until the
		// download has finished or failed.
		www = new WWW("http://www.promo.example/mainos.txt");
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			if(www.text.Contains(",")) {
				// Splits on every comma. A reply of "30,Text" gives "-30%" from field 0 and "Text"
				// from field 1; any further fields are dropped.
				string[] mainosSplit = www.text.Split(char.Parse(","));
				mainosProsentti.text = "-" + mainosSplit[0] + "%";
				mainosTeksti.text = mainosSplit[1].Replace("\\n", "\n");
				
				NGUITools.SetActive(fullVersion.gameObject, true);
				// Fades the panel from its current alpha to 1 in 0.25 s. The same activation and
				// fade ends each of the three branches.
				DG.Tweening.DOTween.To(()=> fullVersion.alpha, x=> fullVersion.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			}
			else {
				NGUITools.SetActive(fullVersion.gameObject, true);
				DG.Tweening.DOTween.To(()=> fullVersion.alpha, x=> fullVersion.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			}
		}
		else {
			NGUITools.SetActive(fullVersion.gameObject, true);
			DG.Tweening.DOTween.To(()=> fullVersion.alpha, x=> fullVersion.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
	}
	
	WWW www;
	
	IEnumerator TulostaustaStart ()
	{
		yield return new WaitForSeconds(0.1f);
		// Integer maths in a layout 720 units high. A 1920x1080 screen gives 720*1920/1080 = 1280,
		// and 1280x800 gives 1152. Multiplying before dividing means only the final division
		// truncates.
		tulostausta.width = ( 720 * Screen.width / Screen.height );
		tulostaptoskip.width = ( 720 * Screen.width / Screen.height );
		// Parks the result panel 50 units beyond its own width to the right (1330 in the 1280
		// example) so it can slide in to x = 0. HoleComplete and TulosTapToSkip park it at the
		// same place again.
		tulosvalikko.cachedTransform.localPosition = new Vector3((tulostausta.width + 50), 0, 0);
	}
	
	IEnumerator StartKiekot ()
	{
		// Resumes after the first frame has rendered, so the spring panel is enabled only after
		// every object's first Update.
		yield return new WaitForEndOfFrame();
		kiekotvalikkoSpringpanel.enabled = true;
	}
	
	public void RangeUudestaan ()
	{
		// Hides the in-play panel in 0.1 s and fades in the rangeuudestaan widget in its place,
		// over the same 0.1 s.
		DG.Tweening.DOTween.To(()=> pelivalikko.alpha, x=> pelivalikko.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
		NGUITools.SetActive(rangeuudestaan.cachedGameObject, true);
		DG.Tweening.DOTween.To(()=> rangeuudestaan.alpha, x=> rangeuudestaan.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
	}
	
	//_____________________________________________________________________________
	//Tutorials - start
	IEnumerator TutorialSelectHandButtonClick (string hand)
	{
		// The string picks the handedness stored before HandednessButtonClick: "left" stores Right
		// and "right" stores Left. Any other string changes nothing, but the prompt still
		// advances.
		if( hand == "left")
		{
			thrower.handedness = RangeThrowControl.Handedness.Right;
			thrower.HandednessButtonClick();
		}
		else if( hand == "right" )
		{
			thrower.handedness = RangeThrowControl.Handedness.Left;
			thrower.HandednessButtonClick();
		}
		
		// Swaps the instruction box for the follow-up box and its arrow in 0.1 s.
		DG.Tweening.DOTween.To(()=> katisyysvalikkoOhjeikkuna.alpha, x=> katisyysvalikkoOhjeikkuna.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
		
		// The collider stays on for the 0.75 s of the two waits below, while the follow-up box
		// settles.
		NGUITools.SetActive(ruutuCollider, true);
		
		yield return new WaitForSeconds(0.25f);
		
		// Tweens the same two alphas to 1 again, this time over 0.5 s.
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		
		yield return new WaitForSeconds(0.5f);
		
		NGUITools.SetActive(ruutuCollider, false);
	}
	
	IEnumerator CloseHandTutorialButtonClick ()
	{
		// Fades the follow-up box and backdrop while the arrow grows to 1.5 scale. After 0.5 s the
		// arrow shrinks back, flies to the target transform's world position and fades, all within
		// 1 s.
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeikkuna.alpha, x=> katisyysvalikkoJatkoohjeikkuna.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> katisyysvalikkotausta.alpha, x=> katisyysvalikkotausta.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		
		DG.Tweening.ShortcutExtensions.DOScale(katisyysvalikkoJatkoohjeNuoli.cachedTransform, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		yield return new WaitForSeconds(0.5f);
		DG.Tweening.ShortcutExtensions.DOScale(katisyysvalikkoJatkoohjeNuoli.cachedTransform, new Vector3(1, 1, 1), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.ShortcutExtensions.DOMove(katisyysvalikkoJatkoohjeNuoli.cachedTransform, katisyysvalikkoJatkoohjeNuoliTransform.position, 1f, false).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> katisyysvalikkoJatkoohjeNuoli.alpha, x=> katisyysvalikkoJatkoohjeNuoli.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
		
		yield return new WaitForSeconds(1f);
		
		// The done flag is saved and copied to peli only after the 1.5 s of animation. The panel
		// is deactivated last so its tweens can finish first.
		ES2.Save(true, "handtutorialdone" );
		peli.handTutorialDone = true;
		
		NGUITools.SetActive(katisyysvalikkoJatkoohjeNuoli.gameObject, false);
		NGUITools.SetActive(katisyysvalikko.gameObject, false);
	}
	
	//_____________________________________________________________________________
	//Siirtymiset eri valikoiden välillä - start
	void OpenDiscShopButtonDown ()
	{
		// Marks the disc panel's widgets as non-static on press, so NGUI keeps checking their
		// transforms while the button is held. OpenDiscShopButtonUp restores the flag 0.1 s after
		// release.
		kiekotvalikko.widgetsAreStatic = false;
	}
	
	IEnumerator OpenDiscShopButtonUp ()
	{
		yield return new WaitForSeconds(0.1f);
		kiekotvalikko.widgetsAreStatic = true;
	}
	
	void OpenDiscShopButtonClick ()
	{
		// The shop is activated before its fade so the tween is visible. The player menu is
		// deactivated only when its own fade-out completes.
		NGUITools.SetActive(kiekkokauppavalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(pelaajavalikko.gameObject, false); });
		DG.Tweening.DOTween.To(()=> kiekkokauppavalikko.alpha, x=> kiekkokauppavalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
	}
	
	public void DiscInfoButton (string nimi)
	{
		// Clears any disc shown before. Destroy takes effect at the end of the frame, so the old
		// children still exist until then.
		foreach (Transform child in kiekontiedotKiekkoTransform) {
			Destroy(child.gameObject);
		}
		
		// Loads the prefab named by nimi from Resources/Prefabs/kiekot/_tiedot. Resources.Load
		// returns null for an unknown name and Instantiate then throws, so nimi must match a
		// prefab there.
		GameObject kiekko = (GameObject)Resources.Load("Prefabs/kiekot/_tiedot/" + nimi);
		GameObject kiekkoClone = (GameObject)GameObject.Instantiate(kiekko);
		// Renaming drops Unity's "(Clone)" suffix, so the object name equals the disc name.
		kiekkoClone.name = nimi;
		kiekkoClone.transform.parent = kiekontiedotKiekkoTransform;
		// Setting transform.parent keeps the world scale and so changes localScale; this resets it
		// to 1 under the new parent.
		kiekkoClone.transform.localScale = new Vector3(1, 1, 1);
		
		NGUITools.SetActive(kiekontiedotvalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> kiekontiedotvalikko.alpha, x=> kiekontiedotvalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
		// Each loop keeps only the last match. With several tagged labels or sprites, the last one
		// returned wins; with none, the old reference stays.
		ReadOnlyCollection<GameObject> list = PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag("paino");
		foreach(GameObject label in list) {
			kiekonPaino = label.gameObject.GetComponent<UILabel>();
		}
		
		list = PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag("vari");
		foreach(GameObject sprite in list) {
			kiekonVari = sprite.gameObject.GetComponent<UISprite>();
		}
	}
	
	void DiscBought (int jarjestysnumero)
	{
		Debug.Log("järjestysnumero:" + jarjestysnumero);
		DG.Tweening.DOTween.Kill();
		// Fades out the info and shop panels together and deactivates each one when its own fade
		// ends.
		DG.Tweening.DOTween.To(()=> kiekontiedotvalikko.alpha, x=> kiekontiedotvalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(kiekontiedotvalikko.gameObject, false); });
		DG.Tweening.DOTween.To(()=> kiekkokauppavalikko.alpha, x=> kiekkokauppavalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(kiekkokauppavalikko.gameObject, false); });
		
		// Switches the player menu to the discs tab before it is shown.
		myAttributesToggle.Set( false );
		myDiscsToggle.Set( true );
		
		NGUITools.SetActive(pelaajavalikko.gameObject, true);
		
		// jarjestysnumero is 1-based, and each disc slot is 250 units wide. Disc 1 gives target x
		// 0 and disc 3 gives 250 - 750 = -500, so the panel springs left to that slot.
		kiekotvalikkoSpringpanel.target.x = ( 250 - 250 * jarjestysnumero );
		kiekotvalikkoSpringpanel.enabled = true;
		
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
		// The reveal runs only from the menu state. GetChild(jarjestysnumero - 1) turns the
		// 1-based number into the grid's 0-based child index.
		if( peli.state == Range.State.Valikko )
		{
			UIWidget ostettuKiekko = kiekotvalikkoUigrid.GetChild( jarjestysnumero - 1 ).GetComponent<UIWidget>();
		
			ostettuKiekko.alpha = 0;
			// The new disc starts invisible and fades in after 1.5 s, matching the 1.5 s delay
			// given to the purchase sound below.
			DG.Tweening.DOTween.To(()=> ostettuKiekko.alpha, x=> ostettuKiekko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).SetDelay(1.5f);
		
			this.buyDiscEffect.SetActive(true);
			
			MasterAudio.PlaySound("kiekkoOstettu", 1f, null, 1.5f, "kiekkoOstettu02");
		}
	}
	
	void OpenCourseMenu (int rata)
	{
		// Ignores rata and only calls valikkoon, which does nothing unless peli.state is Valikko.
		valikkoon();
	}
	
	void OpenMyDiscsButton ()
	{
		// Shows the player menu from wherever its alpha stands, over 0.25 s.
		NGUITools.SetActive(pelaajavalikko.gameObject, true);
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
	}
	
	public void LoadHole ()
	{
		// Peli and Kierros show the loading cover at full alpha at once. Tulos fades it from 0 to
		// 1 in 0.25 s. Any other state leaves it alone.
		if( peli.state == Range.State.Peli )
		{
			NGUITools.SetActive(latausruutu.gameObject, true);
			latausruutu.alpha = 1;
		}
		
		if( peli.state == Range.State.Kierros )
		{
			NGUITools.SetActive(latausruutu.gameObject, true);
			latausruutu.alpha = 1;
		}
		else if( peli.state == Range.State.Tulos )
		{
			NGUITools.SetActive(latausruutu.gameObject, true);
			latausruutu.alpha = 0;
			DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
	}
	
	public void OpenHole ()
	{
		// Acts only in Peli state. It hides the menu panels and the loading cover, deactivating
		// each when its fade ends, shows the hole intro, and swaps the title music for ambience.
		if( peli.state == Range.State.Peli )
		{
			DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(valikko.gameObject, false); });
			DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(pelaajavalikko.gameObject, false); });
			DG.Tweening.DOTween.To(()=> ylavalikko.alpha, x=> ylavalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(latausruutu.gameObject, false); });
			
			NGUITools.SetActive(introvalikko.gameObject, true);
			DG.Tweening.DOTween.To(()=> introvalikko.alpha, x=> introvalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			NGUITools.SetActive(holeTiedot, false);
			NGUITools.SetActive(rangeuudestaan.cachedGameObject, false);
			
			// Fades the music to 0 over 1 s while the three ambient sound groups start at full
			// volume with no delay.
			musiikki.FadeToVolume(0, 1);
			
			MasterAudio.PlaySound("tuuli", 1f, null, 0f, null, true, false);
			MasterAudio.PlaySound("tuuli2", 1f, null, 0f, null, true, false);
			MasterAudio.PlaySound("linnut", 1f, null, 0f, null, true, false);
			
			NGUITools.SetActive(ruutuCollider, false);
		}
	}
	
	public void RestartHole ()
	{
		// Restores the in-play UI after a restart: disc chooser on and discs tab selected, loading
		// cover and rangeuudestaan faded out and deactivated, in-play panel and use-disc button
		// faded in.
		NGUITools.SetActive(kiekkoTausta, true);
		kiekkoValintaUiCenterOnChild.enabled = true;
		myAttributesToggle.Set( false );
		myDiscsToggle.Set( true );
		
		DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(latausruutu.gameObject, false); });
		DG.Tweening.DOTween.To(()=> rangeuudestaan.alpha, x=> rangeuudestaan.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(rangeuudestaan.cachedGameObject, false); });
		DG.Tweening.DOTween.To(()=> pelivalikko.alpha, x=> pelivalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> usediscNappi.alpha, x=> usediscNappi.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
		NGUITools.SetActive(ruutuCollider, false);
	}
	
	public void StartHole ()
	{
		// Swaps the intro for the in-play panel without a fade. It shows the disc chooser and
		// hides the start buttons, which valikkoon shows again.
		NGUITools.SetActive(introvalikko.gameObject, false);
		NGUITools.SetActive(pelivalikko.gameObject, true);
		
		pelivalikko.alpha = 1;
		NGUITools.SetActive(kiekkoTausta, true);
		kiekkoValintaUiCenterOnChild.enabled = true;
		startHoleNappiUiwidget.alpha = 0;
		startRoundNappiUiwidget.alpha = 0;
		usediscNappi.alpha = 1;
		myAttributesToggle.Set( false );
		myDiscsToggle.Set( true );
		
		// From here the game listener hears the scene; valikkoon swaps back.
		menuAudio.enabled = false;
		peliAudio.enabled = true;
		
		// peli.putt decides which tutorial object and which done flag apply. The first-time prompt
		// appears only while that flag is false.
		if( peli.putt == true )
		{
			NGUITools.SetActive(tutorialthrow, false);
			NGUITools.SetActive(tutorialputt, true);
			
			if( peli.puttTutorialDone == false )
			{
				// Subscribed here and not in OnEnable so the buttons only react while a first-time
				// prompt is up, once however often a hole starts. ShowTutorial removes its own
				// handler when finished; OnDisable removes both.
				showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
				showTutorialButton.OnShowTutorialButtonClick += ShowTutorial;
				closeTutorialButton.OnCloseTutorialButtonClick -= CloseTutorial;
				closeTutorialButton.OnCloseTutorialButtonClick += CloseTutorial;
		
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				// Sets the hand prompt's follow-up box to invisible before the start prompt fades
				// in over 0.5 s.
				katisyysvalikkoJatkoohjeikkuna.alpha = 0;
				
				NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, true);
				DG.Tweening.DOTween.To(()=> tutorialAloitusohjeIkkuna.alpha, x=> tutorialAloitusohjeIkkuna.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			}
		}
		else
		{
			NGUITools.SetActive(tutorialputt, false);
			NGUITools.SetActive(tutorialthrow, true);
			
			// Throw hole: the same prompt set-up as the putt branch, gated on tutorialDone
			// instead.
			if( peli.tutorialDone == false )
			{
				showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
				showTutorialButton.OnShowTutorialButtonClick += ShowTutorial;
				closeTutorialButton.OnCloseTutorialButtonClick -= CloseTutorial;
				closeTutorialButton.OnCloseTutorialButtonClick += CloseTutorial;
		
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				katisyysvalikkoJatkoohjeikkuna.alpha = 0;
				
				NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, true);
				DG.Tweening.DOTween.To(()=> tutorialAloitusohjeIkkuna.alpha, x=> tutorialAloitusohjeIkkuna.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			}
		}
	}
	
	public void GetHoleWind (int windAmount)
	{
		// Only a value of exactly 0 hides the arrow mesh; negative values still show it. The label
		// always gets the number and unit, so 3 becomes "3 m/s".
		if( windAmount == 0 )
		{
			tuuliNuoli.GetComponent<MeshRenderer>().enabled = false;
		}
		else
		{
			tuuliNuoli.GetComponent<MeshRenderer>().enabled = true;
		}
		thrower.tuuliUiLabel.text = windAmount + " m/s";
	}
	
	public IEnumerator ShowRoundScore ()
	{
		// Shows the coin count and raises OnUpdateKolikot with the same value before the table
		// appears.
		tuloksetkolikkomaara.text = kolikoita.ToString();
		if( OnUpdateKolikot != null )
		{
			OnUpdateKolikot(kolikoita);
		}
		
		pelaajakamera.GetComponent<Camera>().enabled = false;
		
		// The assignment sits inside the condition. The field gets the object tagged
		// kierrosvalmis, or null, and that object's camera is enabled only when one was found.
		if( kierrosvalmisKamera = GameObject.FindGameObjectWithTag("kierrosvalmis") )
		{
			kierrosvalmisKamera.GetComponent<Camera>().enabled = true;
		}
		
		musiikki.TriggerPlaylistClip("Result_Song_1_40s");
		
		pelivalikko.alpha = 0;
		
		tuloksettaulukko.alpha = 0;
		// The table starts 10 units below its end position (-210 to -200) and the back button does
		// too (190 to 200), so both rise slightly as they fade in.
		tuloksettaulukko.cachedTransform.localPosition = new Vector3( 0, -210, 0 );
		tuloksetBackToMenuNappi.alpha = 0;
		tuloksetBackToMenuNappi.cachedTransform.localPosition = new Vector3( 0, 190, 0 );
		
		DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(latausruutu.gameObject, false); });
		
		NGUITools.SetActive(tuloksettaulukko.cachedGameObject, true);
		// The table rises 1 s after the loading cover starts fading. The back button follows 2 s
		// later, when the collider is also turned off.
		yield return new WaitForSeconds(1f);
		DG.Tweening.ShortcutExtensions.DOLocalMoveY(tuloksettaulukko.cachedTransform, -200, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> tuloksettaulukko.alpha, x=> tuloksettaulukko.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		yield return new WaitForSeconds(2f);
		
		NGUITools.SetActive(ruutuCollider, false);
		DG.Tweening.ShortcutExtensions.DOLocalMoveY(tuloksetBackToMenuNappi.cachedTransform, 200, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> tuloksetBackToMenuNappi.alpha, x=> tuloksetBackToMenuNappi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	}
	
	IEnumerator RestartButton ()
	{
		// With either value of peli.putt, it waits 0.25 s, clears the options popup, starts the
		// OnRestart handler's coroutine with the stored course and hole numbers, then deactivates
		// the popup.
		if( peli.putt )
		{
			//Hole restart
			yield return new WaitForSeconds(0.25f);
			optionspopup.alpha = 0;
			
			if( Rangevalikot.OnRestart != null )
			{
				StartCoroutine(Rangevalikot.OnRestart(courseNumberTemp, holeNumberTemp));
			}
				
			NGUITools.SetActive(optionspopup.cachedGameObject, false);
		}
		else
		{
			//Hole restart
			yield return new WaitForSeconds(0.25f);
			optionspopup.alpha = 0;
			
			if( Rangevalikot.OnRestart != null )
			{
				StartCoroutine(Rangevalikot.OnRestart(courseNumberTemp, holeNumberTemp));
			}
				
			NGUITools.SetActive(optionspopup.cachedGameObject, false);
		}
	}
	
	IEnumerator BackToMenu ()
	{
		// Each branch sets Valikko first. A second press during the fades then no longer matches
		// its branch and falls to the final else, and valikkoon at the end of the branch acts.
		if( peli.state == Range.State.Peli )
		{
			peli.state = Range.State.Valikko;
			// Stops all sound; the title track is triggered again further down.
			MasterAudio.StopMixer();
			kiekot.drawUiOmatKiekot();
			
			DG.Tweening.DOTween.To(()=> rangeuudestaan.alpha, x=> rangeuudestaan.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			
			// The cover fades in over 0.25 s, and the wait below lets it finish before the scene
			// is reset behind it.
			NGUITools.SetActive(valikkoonruutu.gameObject, true);
			
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			NGUITools.SetActive(holeTiedot, true);
			NGUITools.SetActive(rangeuudestaan.cachedGameObject, true);
			yield return new WaitForSeconds(0.25f);
			
			
			// Destroys every thrown disc under kiekot.rangekiekot.
			foreach (Transform kiekko in kiekot.rangekiekot) {
				Destroy(kiekko.gameObject);
			}
			// Turning the player off and on runs OnDisable and OnEnable on its components,
			// resetting whatever they set up there.
			pelaaja.gameObject.SetActive(false);
			pelaaja.gameObject.SetActive(true);
			
			NGUITools.SetActive(ruutuCollider, false);
			pelivalikko.alpha = 0;
			optionspopup.alpha = 0;
			
			if( Rangevalikot.OnResetHole != null )
			{
				OnResetHole();
			}
			
			musiikki.FadeToVolume(1, 0);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
			
			// In this branch the tagged camera objects are deactivated. The round branches below
			// only disable their Camera components.
			kamerat = new List<GameObject>( PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag("kamera") );
			
			foreach (GameObject kamera in kamerat) {
				kamera.SetActive(false);
			}
			
			// After another 0.25 s the cover fades out while valikkoon lays out the menu beneath
			// it.
			yield return new WaitForSeconds(0.25f);
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(valikkoonruutu.gameObject, false); });
			
			valikkoon();
		}
		else if( peli.state == Range.State.Kierros )
		{
			// Round branch: no discs are destroyed here; the round result table and its back
			// button are hidden instead.
			peli.state = Range.State.Valikko;
			MasterAudio.StopMixer();
			kiekot.drawUiOmatKiekot();
			
			NGUITools.SetActive(valikkoonruutu.gameObject, true);
			
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(0.25f);
			
			pelaaja.gameObject.SetActive(false);
			pelaaja.gameObject.SetActive(true);
			
			NGUITools.SetActive(ruutuCollider, false);
			pelivalikko.alpha = 0;
			
			tuloksettaulukko.alpha = 0;
			tuloksetBackToMenuNappi.alpha = 0;
			
			if( Rangevalikot.OnResetHole != null )
			{
				OnResetHole();
			}
			
			musiikki.FadeToVolume(1, 0);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
			
			kamerat = new List<GameObject>( PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag("kamera") );
			
			foreach (GameObject kamera in kamerat) {
				kamera.GetComponent<Camera>().enabled = false;
			}
			
			if( kierrosvalmisKamera )
			{
				// Clears only the reference; the object stays in the scene.
				kierrosvalmisKamera = null;
			}
			
			yield return new WaitForSeconds(0.25f);
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(valikkoonruutu.gameObject, false); });
			valikkoon();
		}
		else if( peli.state == Range.State.Kierrostulos )
		{
			// Round result branch: wear is updated instead of redrawing owned discs, and the
			// player is not toggled.
			peli.state = Range.State.Valikko;
			MasterAudio.StopMixer();
			kiekot.UpdateWear();
			
			NGUITools.SetActive(valikkoonruutu.gameObject, true);
			
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(0.25f);
			
			pelivalikko.alpha = 0;
			
			tuloksettaulukko.alpha = 0;
			tuloksetBackToMenuNappi.alpha = 0;
			
			if( Rangevalikot.OnResetHole != null )
			{
				OnResetHole();
			}
			
			musiikki.FadeToVolume(1, 0);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
			
			kamerat = new List<GameObject>( PigeonCoopToolkit.AllTheTags.Tags.FindGameObjectsWithTag("kamera") );
			
			foreach (GameObject kamera in kamerat) {
				kamera.GetComponent<Camera>().enabled = false;
			}
			
			if( kierrosvalmisKamera )
			{
				kierrosvalmisKamera = null;
			}
			
			yield return new WaitForSeconds(0.25f);
			DG.Tweening.DOTween.To(()=> valikkoonruutu.alpha, x=> valikkoonruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(valikkoonruutu.gameObject, false); });
			valikkoon();
			// The table is deactivated a frame later, after valikkoon has run.
			yield return new WaitForEndOfFrame();
			NGUITools.SetActive(tuloksettaulukko.cachedGameObject, false);
		}
		else
		{
			// Any other state yields one frame and does nothing.
			yield return null;
		}
		
	}
	
	//_____________________________________________________________________________
	//_____________________________________________________________________________
	//_____________________________________________________________________________
	//Heiton tulokset - start
	public void OnHoleComplete(int heitot, int tulos, string teksti, int tahdet)
	{
		// The enumerator is stored before it is started so TulosTapToSkip can stop this exact
		// instance. A new hole result replaces the stored one.
		holecomplete = HoleComplete(heitot, tulos, teksti, tahdet);
		StartCoroutine(holecomplete);
	}
	
	//_____________________________________________________________________________
	//Heiton tulokset - start
	public IEnumerator HoleComplete(int heitot, int tulos, string teksti, int tahdet)
	{
		// Single-hole branch. The state becomes Valikko at once, so Peli-gated handlers such as
		// the how-to buttons ignore input while the result plays.
		if( peli.state == Range.State.Peli )
		{
			peli.state = Range.State.Valikko;
			NGUITools.SetActive(ruutuCollider, true);
		
			// Starting layout: panel parked off screen to the right, star sprite at zero stars,
			// coins and skip hint hidden.
			tulosvalikko.cachedTransform.localPosition = new Vector3((tulostausta.width + 50), 0, 0);
			tulosvalikko.alpha = 1;
			tulosteksti.text = teksti;
		
			tulostahdet.spriteName = "tahdet_100_0";
		
			tuloskolikot.alpha = 0;
			tulostaptoskip.alpha = 0;
		
			// Disc wear is updated before any waiting, so it is applied even if the sequence is
			// skipped.
			kiekot.UpdateWear();
			yield return new WaitForSeconds(1f);
		
			DG.Tweening.DOTween.To(()=> tulosteksti.alpha, x=> tulosteksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(2f);
		
			// After 3 s the panel slides to x = 0 in 0.75 s with integer snapping, while its
			// background and stars fade in.
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tulosvalikko.cachedTransform, 0, 0.75f, true).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tulostausta.alpha, x=> tulostausta.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			
			DG.Tweening.DOTween.To(()=> tulostahdet.alpha, x=> tulostahdet.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(1f);
		
			// valikkoon acts here because the state was set to Valikko above. It lays out the menu
			// behind the result panel.
			pelivalikko.alpha = 0;
			valikkoon();
		
			DG.Tweening.DOTween.To(()=> tulostaptoskip.alpha, x=> tulostaptoskip.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
			yield return new WaitForSeconds(0.5f);
			
			// tahdet from 0 to 3 picks the coin x offset (25, 5, 5, -10) and how many star effects
			// fire. Each effect is followed 0.35 s later by the next star sprite, with 0.1 s
			// between stars, so three stars take 3 x 0.35 + 2 x 0.1 = 1.25 s. Values outside 0 to
			// 3 reveal nothing and leave the coins where they were.
			if( tahdet == 0 )
			{
				tuloskolikot.cachedTransform.localPosition = new Vector3(25, 0, 0);
			}
			else if( tahdet == 1 )
			{
				tuloskolikot.cachedTransform.localPosition = new Vector3(5, 0, 0);
				
				star1Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_1";
			}
			else if( tahdet == 2 )
			{
				tuloskolikot.cachedTransform.localPosition = new Vector3(5, 0, 0);
				
				star1Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_1";
				yield return new WaitForSeconds(0.1f);
				
				star2Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_2";
			}
			else if( tahdet == 3 )
			{
				tuloskolikot.cachedTransform.localPosition = new Vector3(-10, 0, 0);
				
				star1Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_1";
				yield return new WaitForSeconds(0.1f);
				
				star2Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_2";
				yield return new WaitForSeconds(0.1f);
				
				star3Effect.SetActive(true);
				yield return new WaitForSeconds(0.35f);
			
				tulostahdet.spriteName = "tahdet_100_3";
			}
			
			// kolikoita is read here, after the stars. It is shown, not changed, until it is reset
			// at the end.
			tuloskolikkomaara.text = kolikoita.ToString();
			
			yield return new WaitForSeconds(1f);
		
			DG.Tweening.DOTween.To(()=> tuloskolikot.alpha, x=> tuloskolikot.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
		
			// Coins fade in and drop to y = -100 over 1 s. The two 2 s waits then hold the
			// finished screen for 4 s.
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tuloskolikot.cachedTransform, -100, 1, true).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(2f);
			
			yield return new WaitForSeconds(2f);
		
			DG.Tweening.DOTween.To(()=> tulostaptoskip.alpha, x=> tulostaptoskip.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			DG.Tweening.DOTween.To(()=> tulosteksti.alpha, x=> tulosteksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			// Exit: the panel slides off to the left by its own width plus 50, and the music
			// returns to the title track at full volume.
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tulosvalikko.cachedTransform, (-tulostausta.width - 50), 1, true).SetEase(DG.Tweening.Ease.OutSine);
			
			MasterAudio.StopMixer();
			
			musiikki.FadeToVolume(1, 0);
			musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
			
			yield return new WaitForSeconds(0.25f);
		
			// Re-parked on the right for the next result, with coins reset. Without a skip the
			// sequence lasts 9.75 s plus the star reveal, so 11 s for three stars.
			tulosvalikko.cachedTransform.localPosition = new Vector3((tulostausta.width + 50), 0, 0);
			tulosvalikko.alpha = 0;
			tulostaptoskip.alpha = 0;
			kolikoita = 0;
			
			// Listeners reset the hole only after the panel is off screen.
			if( Rangevalikot.OnResetHole != null )
			{
				OnResetHole();
			}
			
			NGUITools.SetActive(ruutuCollider, false);
		}
		else if( peli.state == Range.State.Kierros )
		{
			// Round branch. The state becomes Tulos, which LoadHole below reads to fade the
			// loading cover in from 0 instead of showing it at once.
			peli.state = Range.State.Tulos;
			NGUITools.SetActive(ruutuCollider, true);
		
			tulostaptoskip.alpha = 0;
			
			tulosteksti.text = teksti;
			
			yield return new WaitForSeconds(1f);
			
			DG.Tweening.DOTween.To(()=> tulosteksti.alpha, x=> tulosteksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(2f);
			
			DG.Tweening.DOTween.To(()=> tulosteksti.alpha, x=> tulosteksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			LoadHole();
			MasterAudio.StopMixer();
			musiikki.FadeToVolume(1, 0);
			
			yield return new WaitForSeconds(0.25f);
			
			pelivalikko.alpha = 0;
			
			if( Rangevalikot.OnResetHole != null )
			{
				OnResetHole();
			}
			
			// The throw count is handed to the OnNewRoundHole handler, whose coroutine starts
			// after the hole has been reset.
			if( Rangevalikot.OnNewRoundHole != null )
			{
				StartCoroutine(Rangevalikot.OnNewRoundHole(heitot));
			}
		}
		else
		{
			// Any other state: no result is shown.
			yield return null;
		}
	}
	
	//_____________________________________________________________________________
	//Tulos tap to skip - start
	public IEnumerator TulosTapToSkip ()
	{
		// Stops the stored HoleComplete enumerator and runs the same exit steps as the end of its
		// single-hole branch. Tweens already started keep running, because DOTween tweens are not
		// tied to the coroutine.
		StopCoroutine(holecomplete);
		
		tulostaptoskip.alpha = 0;
		
		DG.Tweening.DOTween.To(()=> tulosteksti.alpha, x=> tulosteksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
		// Slides the panel off to the left by width plus 50, as the unskipped exit does.
		DG.Tweening.ShortcutExtensions.DOLocalMoveX(tulosvalikko.cachedTransform, (-tulostausta.width - 50), 1, true).SetEase(DG.Tweening.Ease.OutSine);
		
		MasterAudio.StopMixer();
		
		musiikki.FadeToVolume(1, 0);
		musiikki.TriggerPlaylistClip("Main_Title_75s_Loop");
		
		yield return new WaitForSeconds(0.25f);
	
		tulosvalikko.cachedTransform.localPosition = new Vector3((tulostausta.width + 50), 0, 0);
		tulosvalikko.alpha = 0;
		tulostaptoskip.alpha = 0;
		// Coins are reset and OnResetHole is raised, so a skip still resets the coins and the
		// hole.
		kolikoita = 0;
		
		if( Rangevalikot.OnResetHole != null )
		{
			OnResetHole();
		}
		
		NGUITools.SetActive(ruutuCollider, false);
	}
	
	//_____________________________________________________________________________
	//Siirtymiset eri valikoiden välillä - start
	
	void valikkoon ()
	{
		// Lays out the main menu instantly, with no fades. It acts only in Valikko state, so
		// callers set that state first, as BackToMenu and HoleComplete do.
		if( peli.state == Range.State.Valikko )
		{
			// Menu view: player camera off, game listener off, menu listener on.
			pelaajakamera.GetComponent<Camera>().enabled = false;
			peliAudio.enabled = false;
			menuAudio.enabled = true;
			NGUITools.SetActive(valikko.gameObject, true);
			pelivalikko.alpha = 0;
			valikko.alpha = 1;
			
			pelaajavalikko.alpha = 0;
			// Hides the disc chooser and use-disc button and shows the start buttons: the reverse
			// of StartHole and peliin.
			NGUITools.SetActive(kiekkoTausta, false);
			kiekkoValintaUiCenterOnChild.enabled = false;
			usediscNappi.alpha = 0;
			startHoleNappiUiwidget.alpha = 1;
			startRoundNappiUiwidget.alpha = 1;
			myDiscsToggle.Set( true );
			myAttributesToggle.Set(false);
			
			NGUITools.SetActive(optionspopup.gameObject, false);
			NGUITools.SetActive(pelivalikko.gameObject, false);
		}
	}
	
	public IEnumerator peliin ()
	{
		// Called before the new fades below are created.
		DG.Tweening.DOTween.Kill();
		
		// The reverse of valikkoon, with fades: menu out, in-play panel in. It neither reads nor
		// changes peli.state.
		NGUITools.SetActive(pelivalikko.gameObject, true);
	
		DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> pelivalikko.alpha, x=> pelivalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> pelaajavalikko.alpha, x=> pelaajavalikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		
		NGUITools.SetActive(kiekkoTausta, true);
		kiekkoValintaUiCenterOnChild.enabled = true;
		
		startHoleNappiUiwidget.alpha = 0;
		startRoundNappiUiwidget.alpha = 0;
		usediscNappi.alpha = 1;
		
		myAttributesToggle.Set( false );
		myDiscsToggle.Set( true );
		
		// The menu is deactivated only after its 0.25 s fade has had time to finish.
		yield return new WaitForSeconds(0.25f);
		
		NGUITools.SetActive(valikko.gameObject, false);
	}
	
	public void OpenLoadingscreen ()
	{
		// Menu state only. The collider goes on, and the menu fades out as the loading cover fades
		// in; CloseLoadingscreen or OpenLeaderboard undo this.
		if( peli.state == Range.State.Valikko )
		{
			NGUITools.SetActive(ruutuCollider, true);
			NGUITools.SetActive(latausruutu.gameObject, true);
			DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
	}
	
	public void CloseLoadingscreen ()
	{
		if( peli.state == Range.State.Valikko )
		{
			// The collider goes off only once the menu is fully back.
			DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(ruutuCollider, false); });
			DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(latausruutu.gameObject, false); });
		}
	}
	
	//_____________________________________________________________________________
	//Avaa leaderboard - start
	public void OpenLeaderboard ()
	{
		// Menu state only. It replaces the loading cover with the leaderboard and turns the
		// collider off when the leaderboard fade completes.
		if( peli.state == Range.State.Valikko )
		{
			NGUITools.SetActive(leaderboardvalikko.gameObject, true);
			DG.Tweening.DOTween.To(()=> latausruutu.alpha, x=> latausruutu.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(latausruutu.gameObject, false); });
			DG.Tweening.DOTween.To(()=> leaderboardvalikko.alpha, x=> leaderboardvalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(ruutuCollider, false); });
		}
	}
	
	//_____________________________________________________________________________
	//Avaa leaderboard - start
	public IEnumerator OpenLeaderboardNoGameServices ()
	{
		// Menu state only. It shows the leaderboard with its popup; the popup fades in after 0.5
		// s, and the collider goes off when that fade ends.
		if( peli.state == Range.State.Valikko )
		{
			NGUITools.SetActive(leaderboardvalikko.gameObject, true);
			NGUITools.SetActive(leaderboardGameservicesPopup.gameObject, true);
			
			DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> leaderboardvalikko.alpha, x=> leaderboardvalikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(0.5f);
			
			DG.Tweening.DOTween.To(()=> leaderboardGameservicesPopup.alpha, x=> leaderboardGameservicesPopup.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(ruutuCollider, false); });
		}
		else
		{
			yield return null;
		}
	}
	
	//_____________________________________________________________________________
	//Takaisin leaderboardista - start
	void BackFromLeaderboard ()
	{
		// Menu state only. The leaderboard fades out over 0.3 s and is deactivated, while the menu
		// fades back in over 0.25 s.
		if( peli.state == Range.State.Valikko )
		{
			DG.Tweening.DOTween.To(()=> leaderboardvalikko.alpha, x=> leaderboardvalikko.alpha = x, 0f, 0.3f).SetEase(DG.Tweening.Ease.OutSine).OnComplete(()=> { NGUITools.SetActive(leaderboardvalikko.gameObject, false); });
			DG.Tweening.DOTween.To(()=> valikko.alpha, x=> valikko.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
	}
	
	//_____________________________________________________________________________
	//_____________________________________________________________________________
	//_____________________________________________________________________________
	//________________________________________________________________
	//Tutoriaalit - start
	IEnumerator ShowTutorial ()
	{
		// First-time tutorial, started by the show-tutorial button that StartHole attached. The
		// state is Ohje throughout, so Peli-gated handlers ignore input until it returns to Peli
		// at the end.
		if( peli.putt == false )
		{
			peli.state = Range.State.Ohje;
		
			// The icon is placed at (60, 24) and kept invisible. It fades in at the end, and
			// CloseTutorial later flies it away.
			tutorialIcon.cachedTransform.localPosition = new Vector3(60,24,0);
			tutorialIcon.cachedTransform.localScale = new Vector3(1,1,1);
			NGUITools.SetActive(tutorialIcon.gameObject,true);
			tutorialIcon.alpha = 0;
			thrower.TutorialStart();
		
			DG.Tweening.DOTween.To(()=> tutorialAloitusohjeIkkuna.alpha, x=> tutorialAloitusohjeIkkuna.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(0.25f);
		
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
		
			tutorialHowToAimTeksti.alpha = 0;
		
			// The hand starts at scale 2 at y = 200, invisible; the later steps shrink it to 1 as
			// it fades in.
			tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
			tutorialKasi.cachedTransform.localPosition = new Vector3(0,200,0);
			tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
			tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
		
			yield return new WaitForSeconds(1f);
		
			// The aim caption slides 10 units in from x = -10 while fading in, holds for 3 s, then
			// slides on to x = 10 while fading out.
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 1f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
	
			yield return new WaitForSeconds(1f);
	
			// The hand drags up 50 units while the camera's x angle drops by 5 degrees. The target
			// is read from the current angles when the tween is made, and the next step adds the 5
			// back.
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x - 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1.0f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x + 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			// The hand moves 125 units left while the player's y angle drops by 5 degrees, then
			// both return over the next second.
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -125, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y - 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y + 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
			
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.1f, 1.1f, 1.1f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(2f);
			
			// The throw part starts lower when angle adjust is on, with the hand at y = -285;
			// otherwise it starts at -125.
			if(thrower.angleAdjust == true)
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-285,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			else
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
		
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			if(thrower.angleAdjust == true)
			{
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				// Angle demo. The slider value is tweened to 0.3, then 0.7, then 0.5 over three 1
				// s steps while the hand moves to -50, +50 and 0, so the slider ends centred.
				thrower.StartAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
	
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.3f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.7f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.5f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(2f);
				
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.StopAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
				
				//reset käsi
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				// Hand reset to the start used without angle adjust, y = -125, before the throw
				// demo.
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
				yield return new WaitForSeconds(1f);
			}
		
				// Throw demo, run in both cases.
				thrower.ThrowTutorialThrowStart();
		
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				// Starts the throw animation, then after 0.15 s freezes it at speed 0 and jumps to
				// 60% of the throwStart state, so the hand sprite can scrub the pose.
				thrower.animator.SetTrigger("throwStart");
				thrower.animator.SetBool("isThrowing", true);
				yield return new WaitForSeconds(0.15f);
				thrower.animator.speed = 0;
				thrower.animator.Play ("Base Layer.throwStart", -1, 0.6f);
				
				yield return new WaitForSeconds(1.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, -250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,35), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				// A negative speed plays the animation backwards. Speed is tweened to -0.25 over
				// 0.75 s while the hand drags down to -250 and tilts 35 degrees, then it is frozen
				// for 2 s at the pulled-back pose.
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, -0.25f, 0.75f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.75f);
				
				thrower.animator.speed = 0;
				
				yield return new WaitForSeconds(2.0f);
		
				// The hand flicks up to 200 as the speed returns to 1 over 0.25 s;
				// ThrowTutorialThrow then releases.
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,25), 0.25f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, 1, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.25f);
				thrower.ThrowTutorialThrow();
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
				
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
				// Follow-through: the throwing flag clears and throwFollow fires. 2 s later the
				// animator runs at half speed, a pending throwStart is cleared and the idle
				// trigger is set.
				thrower.animator.SetBool("isThrowing", false);
				thrower.animator.SetTrigger("throwFollow");
				
				yield return new WaitForSeconds(2f);
				
				thrower.animator.speed = 0.5f;
				thrower.animator.ResetTrigger("throwStart");
				thrower.animator.SetTrigger("isIdleThrow");
				yield return new WaitForSeconds(1.0f);
				
				// Normal speed is restored only after ThrowTutorialStop.
				thrower.ThrowTutorialStop();
				
				thrower.animator.speed = 1;
				
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
			
			// Back to Peli. The handler is removed so this button no longer starts the tutorial,
			// and the start prompt is swapped for the continue prompt and icon that CloseTutorial
			// uses.
			peli.state = Range.State.Peli;
			
			showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
	
			NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, false);
			
			NGUITools.SetActive(tutorialAloitusohjeJatkoikkuna.gameObject, true);
			DG.Tweening.DOTween.To(()=> tutorialAloitusohjeJatkoikkuna.alpha, x=> tutorialAloitusohjeJatkoikkuna.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			NGUITools.SetActive(tutorialIcon.gameObject,true);
			DG.Tweening.DOTween.To(()=> tutorialIcon.alpha, x=> tutorialIcon.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
		else
		{
			// Putt branch: the same start and end as the throw branch with a putt demo in between.
			// It also fades the how-to popup out.
			peli.state = Range.State.Ohje;
		
			tutorialIcon.cachedTransform.localPosition = new Vector3(60,24,0);
			tutorialIcon.cachedTransform.localScale = new Vector3(1,1,1);
			NGUITools.SetActive(tutorialIcon.gameObject,true);
			tutorialIcon.alpha = 0;
			thrower.TutorialStart();
		
			DG.Tweening.DOTween.To(()=> tutorialAloitusohjeIkkuna.alpha, x=> tutorialAloitusohjeIkkuna.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.25f);
			
			DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			yield return new WaitForSeconds(0.5f);
			
			NGUITools.SetActive(tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
				
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
		
			tutorialHowToPuttTeksti.alpha = 0;
		
			tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
			// peli.mirror decides which side the hand starts on, x = 45 or -45.
			if(peli.mirror == false)
			{
				tutorialKasi.cachedTransform.localPosition = new Vector3(45,-125,0);
			}
			else
			{
				tutorialKasi.cachedTransform.localPosition = new Vector3(-45,-125,0);
			}
			tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
			tutorialHowToPuttTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToPuttTeksti.alpha, x=> tutorialHowToPuttTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToPuttTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToPuttTeksti.alpha, x=> tutorialHowToPuttTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToPuttTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
				// PuttTutorialPuttStart begins the putt, and 0.15 s later the animator is frozen.
				// PuttTutorialPutt is called 1 s after that, before the backwards scrub.
				thrower.PuttTutorialPuttStart();
		
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				yield return new WaitForSeconds(0.15f);
				
				thrower.animator.speed = 0;
				
				yield return new WaitForSeconds(1.0f);
				
				thrower.PuttTutorialPutt();
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, -250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,35), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				// Plays backwards at half the throw demo's rate, -0.125 against -0.25.
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, -0.125f, 0.75f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.75f);
				
				thrower.animator.speed = 0;
				
				yield return new WaitForSeconds(2.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 0.45f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,25), 0.25f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, 1, 0.125f).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(0.25f);
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
				
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(0.5f);
				
				// The putting flag is cleared 0.5 s after the release, and PuttTutorialStop
				// follows 1 s later.
				thrower.animator.SetBool("isPutting", false);
				
				yield return new WaitForSeconds(1.0f);
				
				thrower.PuttTutorialStop();
				
				thrower.animator.speed = 1;
				
			peli.state = Range.State.Peli;
			
			showTutorialButton.OnShowTutorialButtonClick -= ShowTutorial;
	
			NGUITools.SetActive(tutorialAloitusohjeIkkuna.gameObject, false);
			NGUITools.SetActive(tutorialAloitusohjeJatkoikkuna.gameObject, true);
			DG.Tweening.DOTween.To(()=> tutorialAloitusohjeJatkoikkuna.alpha, x=> tutorialAloitusohjeJatkoikkuna.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			NGUITools.SetActive(tutorialIcon.gameObject,true);
			DG.Tweening.DOTween.To(()=> tutorialIcon.alpha, x=> tutorialIcon.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		}
    }
	
	IEnumerator CloseTutorial ()
	{
		// Acts only from Peli, that is after ShowTutorial has finished. The state is Ohje during
		// the 1.5 s animation.
		if( peli.state == Range.State.Peli )
		{
			peli.state = Range.State.Ohje;
			DG.Tweening.DOTween.To(()=> tutorialAloitusohjeJatkoikkuna.alpha, x=> tutorialAloitusohjeJatkoikkuna.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			// The icon grows to 1.5 scale for 0.5 s, then flies to tutorialIconTransform's world
			// position while fading out over 1 s.
			DG.Tweening.ShortcutExtensions.DOScale(tutorialIcon.cachedTransform, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			DG.Tweening.ShortcutExtensions.DOMove(tutorialIcon.cachedTransform, tutorialIconTransform.position, 1f, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialIcon.alpha, x=> tutorialIcon.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			NGUITools.SetActive(tutorialIcon.gameObject,false);
	
			NGUITools.SetActive(tutorialAloitusohjeJatkoikkuna.gameObject, false);
	
			NGUITools.SetActive(tutorialvalikko.gameObject,false);
	
		
			// The saved key and peli flag follow peli.putt: tutorialdone for throw holes,
			// putt_tutorialdone for putt holes. StartHole reads these flags to skip the prompt.
			if( peli.putt == false )
			{	
			ES2.Save( true, "tutorialdone" );
			peli.tutorialDone = true;
			
			}
			else
			{
			ES2.Save( true, "putt_tutorialdone" );
			peli.puttTutorialDone = true;
			
			}
			
			peli.state = Range.State.Peli;
		}
	}
	
	IEnumerator HowToAimButton ()
	{
		// Replays the aim demo from the how-to popup in Peli or Kierros and restores that state at
		// the end. In any other state it yields once and does nothing.
		if( peli.state == Range.State.Peli )
		{
			peli.state = Range.State.Ohje;
			// AimTutorialStart and AimTutorialStop bracket the demo on the thrower.
			thrower.AimTutorialStart();

			DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			NGUITools.SetActive(tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
				
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
		
			tutorialHowToAimTeksti.alpha = 0;
		
			// Same hand and caption set-up and steps as the aim part of ShowTutorial.
			tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
			tutorialKasi.cachedTransform.localPosition = new Vector3(0,200,0);
			tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
			tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 1f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x - 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1.0f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x + 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -125, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y - 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y + 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
			
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.1f, 1.1f, 1.1f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			// Unlike ShowTutorial, the whole tutorial panel fades out here. After 0.5 s the panel
			// and the how-to popup are deactivated.
			DG.Tweening.DOTween.To(()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(0.5f);
			thrower.AimTutorialStop();
			
			tutorialvalikko.alpha = 0;
			
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
	
			NGUITools.SetActive(tutorialvalikko.gameObject,false);
			
			NGUITools.SetActive(howtoplaypopup.gameObject, false);
			
			peli.state = Range.State.Peli;
		}
		else if(  peli.state == Range.State.Kierros )
		{
			// Round branch: the same sequence, differing only in the restored state, Kierros.
			peli.state = Range.State.Ohje;
			thrower.AimTutorialStart();

			DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			NGUITools.SetActive(tutorialvalikko.gameObject, true);
			tutorialvalikko.alpha = 1;
				
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
		
			tutorialHowToAimTeksti.alpha = 0;
		
			tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
			tutorialKasi.cachedTransform.localPosition = new Vector3(0,200,0);
			tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
			tutorialHowToAimTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToAimTeksti.alpha, x=> tutorialHowToAimTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToAimTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 1f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x - 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1.0f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaajakamera, new Vector3(pelaajakamera.localEulerAngles.x + 5, pelaajakamera.localEulerAngles.y, pelaajakamera.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -125, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y - 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(pelaaja, new Vector3(pelaaja.localEulerAngles.x, pelaaja.localEulerAngles.y + 5, pelaaja.localEulerAngles.z), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
			
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.1f, 1.1f, 1.1f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			DG.Tweening.DOTween.To(()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(0.5f);
			thrower.AimTutorialStop();
			
			tutorialvalikko.alpha = 0;
			
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
	
			NGUITools.SetActive(tutorialvalikko.gameObject,false);
			
			NGUITools.SetActive(howtoplaypopup.gameObject, false);
			
			peli.state = Range.State.Kierros;
		}
		else
		{
			yield return null;
		}
    }
	
	IEnumerator HowToThrowButton() 
	{
		// Throw demo from the how-to popup, in Peli or Kierros. As in ShowTutorial, the
		// angle-adjust part runs only when thrower.angleAdjust is true.
		if( peli.state == Range.State.Peli )
		{
			peli.state = Range.State.Ohje;
			thrower.ThrowTutorialStart();

			DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
		
			if(thrower.angleAdjust == true)
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-285,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			else
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
		
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			if(thrower.angleAdjust == true)
			{
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.StartAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
	
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.3f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.7f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.5f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(2f);
				
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.StopAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
				
				//reset käsi
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
				yield return new WaitForSeconds(1f);
			}
		
				thrower.ThrowTutorialThrowStart();
		
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.animator.SetTrigger("throwStart");
				thrower.animator.SetBool("isThrowing", true);
				yield return new WaitForSeconds(0.15f);
				thrower.animator.speed = 0;
				thrower.animator.Play ("Base Layer.throwStart", -1, 0.6f);
				
				yield return new WaitForSeconds(1.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, -250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,35), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, -0.25f, 0.75f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.75f);
				
				thrower.animator.speed = 0;
				
				yield return new WaitForSeconds(2.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,25), 0.25f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, 1, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.25f);
				thrower.ThrowTutorialThrow();
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
				
				// Here the whole tutorial panel fades out over 1 s after the release, rather than
				// only the hand.
				DG.Tweening.DOTween.To(()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
				thrower.animator.SetBool("isThrowing", false);
				thrower.animator.SetTrigger("throwFollow");
				
				yield return new WaitForSeconds(2f);
				
				thrower.animator.speed = 0.5f;
				thrower.animator.ResetTrigger("throwStart");
				thrower.animator.SetTrigger("isIdleThrow");
				yield return new WaitForSeconds(1.0f);
				
				thrower.ThrowTutorialStop();
				
				thrower.animator.speed = 1;
				
			tutorialvalikko.alpha = 0;
			
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
	
			NGUITools.SetActive(tutorialvalikko.gameObject,false);
			
			NGUITools.SetActive(howtoplaypopup.gameObject, false);
			
			// Restores Peli; the round branch below restores Kierros.
			peli.state = Range.State.Peli;
		}
		else if(  peli.state == Range.State.Kierros )
		{
			// Round branch: the same steps as above.
			peli.state = Range.State.Ohje;
			thrower.ThrowTutorialStart();

			DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.5f);
			
			if(thrower.angleAdjust == true)
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-285,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			else
			{
				NGUITools.SetActive(tutorialvalikko.gameObject, true);
				tutorialvalikko.alpha = 1;
				
				tutorialKasi.alpha = 0;
				tutorialKosketus.alpha = 0;
		
				tutorialHowToThrowTeksti.alpha = 0;
		
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			}
			
			yield return new WaitForSeconds(0.5f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
			yield return new WaitForSeconds(3f);
		
			DG.Tweening.DOTween.To(()=> tutorialHowToThrowTeksti.alpha, x=> tutorialHowToThrowTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToThrowTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
		
			yield return new WaitForSeconds(1f);
	
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
			yield return new WaitForSeconds(1f);
		
			if(thrower.angleAdjust == true)
			{
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.StartAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
	
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, -50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.3f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 50, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.7f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialKasi.cachedTransform, 0, 1.0f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.angleAdjustSlider.value, x=> thrower.angleAdjustSlider.value = x, 0.5f, 1).SetEase(DG.Tweening.Ease.OutSine);
				
				yield return new WaitForSeconds(2f);
				
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.StopAngleAdjustTutorial();
				
				yield return new WaitForSeconds(1f);
				
				//reset käsi
				tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
				tutorialKasi.cachedTransform.localPosition = new Vector3(0,-125,0);
				tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
				tutorialHowToThrowTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
				
	
				yield return new WaitForSeconds(1f);
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
				yield return new WaitForSeconds(1f);
			}
		
				thrower.ThrowTutorialThrowStart();
		
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
				thrower.animator.SetTrigger("throwStart");
				thrower.animator.SetBool("isThrowing", true);
				yield return new WaitForSeconds(0.15f);
				thrower.animator.speed = 0;
				thrower.animator.Play ("Base Layer.throwStart", -1, 0.6f);
				
				yield return new WaitForSeconds(1.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, -250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,35), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, -0.25f, 0.75f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.75f);
				
				thrower.animator.speed = 0;
				
				yield return new WaitForSeconds(2.0f);
		
				DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,25), 0.25f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, 1, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
				yield return new WaitForSeconds(0.25f);
				thrower.ThrowTutorialThrow();
				
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
				DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
				DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
				
				DG.Tweening.DOTween.To(()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
				thrower.animator.SetBool("isThrowing", false);
				thrower.animator.SetTrigger("throwFollow");
				
				yield return new WaitForSeconds(2f);
				
				thrower.animator.speed = 0.5f;
				thrower.animator.ResetTrigger("throwStart");
				thrower.animator.SetTrigger("isIdleThrow");
				yield return new WaitForSeconds(1.0f);
				
				thrower.ThrowTutorialStop();
				
				thrower.animator.speed = 1;
				
			tutorialvalikko.alpha = 0;
			
			tutorialKasi.alpha = 0;
			tutorialKosketus.alpha = 0;
	
			NGUITools.SetActive(tutorialvalikko.gameObject,false);
			
			NGUITools.SetActive(howtoplaypopup.gameObject, false);
			
			peli.state = Range.State.Kierros;
		}
		else
		{
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Not gated on state, unlike the aim and throw buttons. It returns to the state it was
	/// started in, so a round stays a round.
	/// </summary>
	IEnumerator HowToPuttButton() 
	{
		Range.State paluutila = peli.state;
		peli.state = Range.State.Ohje;
		thrower.ThrowTutorialStart();

		DG.Tweening.DOTween.To(()=> howtoplaypopup.alpha, x=> howtoplaypopup.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		yield return new WaitForSeconds(0.5f);
			
		NGUITools.SetActive(tutorialvalikko.gameObject, true);
		tutorialvalikko.alpha = 1;
				
		tutorialKasi.alpha = 0;
		tutorialKosketus.alpha = 0;
		
		tutorialHowToPuttTeksti.alpha = 0;
		
		tutorialKasi.cachedTransform.localScale = new Vector3(2, 2, 2);
		// The hand's start side follows peli.mirror, as in ShowTutorial's putt branch.
		if(peli.mirror == false)
		{
			tutorialKasi.cachedTransform.localPosition = new Vector3(45,-125,0);
		}
		else
		{
			tutorialKasi.cachedTransform.localPosition = new Vector3(-45,-125,0);
		}
		tutorialKosketus.cachedTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
		tutorialHowToPuttTeksti.cachedTransform.localPosition = new Vector3(-10,125,0);
			
		yield return new WaitForSeconds(0.5f);
		
		DG.Tweening.DOTween.To(()=> tutorialHowToPuttTeksti.alpha, x=> tutorialHowToPuttTeksti.alpha = x, 1f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToPuttTeksti.cachedTransform, 0, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);	
		
		yield return new WaitForSeconds(3f);
		
		DG.Tweening.DOTween.To(()=> tutorialHowToPuttTeksti.alpha, x=> tutorialHowToPuttTeksti.alpha = x, 0f, 0.25f).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.ShortcutExtensions.DOLocalMoveX(tutorialHowToPuttTeksti.cachedTransform, 10, 0.5f, false).SetEase(DG.Tweening.Ease.OutSine);
	
		yield return new WaitForSeconds(1f);
	
		DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1, 1, 1), 1).SetEase(DG.Tweening.Ease.OutSine);
		DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 1f, 0.5f).SetEase(DG.Tweening.Ease.OutSine);
	
		yield return new WaitForSeconds(1f);
		
			thrower.PuttTutorialPuttStart();
		
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 1f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(1f, 1f, 1f), 0.9f).SetEase(DG.Tweening.Ease.OutExpo);
				
			yield return new WaitForSeconds(0.15f);
				
			thrower.animator.speed = 0;
				
			yield return new WaitForSeconds(1.0f);
				
			thrower.PuttTutorialPutt();
		
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, -250, 1, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,35), 1, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
			// Backwards scrub at -0.125 for 0.75 s, then frozen for 2 s before the release.
			DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, -0.125f, 0.75f).SetEase(DG.Tweening.Ease.OutSine);
			yield return new WaitForSeconds(0.75f);
				
			thrower.animator.speed = 0;
				
			yield return new WaitForSeconds(2.0f);
		
			DG.Tweening.ShortcutExtensions.DOLocalMoveY(tutorialKasi.cachedTransform, 200, 0.45f, false).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOLocalRotate(tutorialKasi.cachedTransform, new Vector3(0,0,25), 0.25f, DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.DOTween.To(()=> thrower.animator.speed, x=> thrower.animator.speed = x, 1, 0.125f).SetEase(DG.Tweening.Ease.OutSine);
				
			yield return new WaitForSeconds(0.25f);
				
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKasi.cachedTransform, new Vector3(1.25f, 1.25f, 1.25f), 0.25f).SetEase(DG.Tweening.Ease.OutSine);
			
			DG.Tweening.DOTween.To(()=> tutorialKosketus.alpha, x=> tutorialKosketus.alpha = x, 0f, 0.1f).SetEase(DG.Tweening.Ease.OutSine);
			DG.Tweening.ShortcutExtensions.DOScale(tutorialKosketus.cachedTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.25f).SetEase(DG.Tweening.Ease.OutExpo);
				
			DG.Tweening.DOTween.To(()=> tutorialKasi.alpha, x=> tutorialKasi.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
			// Tutorial panel and hand fade out together over 1 s. Both are forced to 0, and the
			// panel is deactivated 1.5 s later.
			DG.Tweening.DOTween.To(()=> tutorialvalikko.alpha, x=> tutorialvalikko.alpha = x, 0f, 1f).SetEase(DG.Tweening.Ease.OutSine);
				
			yield return new WaitForSeconds(0.5f);
				
			thrower.animator.SetBool("isPutting", false);
			
			yield return new WaitForSeconds(1.0f);
				
			thrower.PuttTutorialStop();
				
			thrower.animator.speed = 1;
			
		tutorialvalikko.alpha = 0;
			
		tutorialKasi.alpha = 0;
		tutorialKosketus.alpha = 0;
	
		NGUITools.SetActive(tutorialvalikko.gameObject,false);
			
		NGUITools.SetActive(howtoplaypopup.gameObject, false);
			
		peli.state = paluutila;
	}
}
