/*
 * Builds and runs an in-game store screen on the UIToolkit sprite system: a background with the
 * coin balance, play and back buttons, two tabs, and two horizontally paged lists, one of bikes to
 * buy and equip and one of five upgradeable utilities. Create must run once before anything else;
 * it builds the popup dialog, loads the fonts, looks up the "empty" page texture whose size sizes
 * both lists, fills the lists and wires the touch handlers. Purchases and upgrades read and write
 * the shared GameConst.pref record (coin balance, levels, unlocked riders) and save it, and the
 * balance text is refreshed by each handler and by Show. The screen, the inactive list and the
 * dialog are hidden by moving them far off-screen, not by destroying them. Paging, by arrow
 * buttons or by swipes polled in StoreUpdate, acts on whichever list sits near the origin.
 */
using UnityEngine;

public class Store 
{
/// <summary>
/// Three bitmap fonts created in Create; every text instance on the screen (balance, names, prices,
/// descriptions) is added from one of them.
/// </summary>
public UIText fontBalanceCoins;
public UIText fontPriceCoins;
public UIText fontDescription;

/// <summary>
/// Page counts kept as floats; the build loops compare their int index against them, and the scroll
/// bounds subtract 0.9 from them.
/// </summary>
private float TOTAL_BIKE_PAGES=3.0f;
private float TOTAL_UTIL_PAGES=5.0f;

public UIToolkit		storeToolkit;
public UIAbsoluteLayout	uiStoreLayout;
public UIButton Bg;

public UIButton  playButton;
public UIButton backButton;
public UIButton coinLabel;
public UITextInstance balanceCoins;
public UIButton  leftButton;
public UIButton   rightButton;
public UIToggleButton bikeButton;
public UIToggleButton utilitiesButton;
/// <summary>
/// Set by the constructor, so the most recently constructed Store is the one reached through this
/// field.
/// </summary>
public static Store instance;

/// <summary>
/// One slot per equippable bike page. Each equip handler clears every slot and then reselects its
/// own, so after a tap at most one shows as equipped.
/// </summary>
public UIToggleButton[] equipButtons=new UIToggleButton[2];



private UIScrollableHorizontalLayout bikeScrollable;
private UIScrollableHorizontalLayout utilScrollable;

/// <summary>
/// Filled from the store toolkit's texture table in Create; its source size becomes the size of
/// both scrollers, so it must be filled before either list is built.
/// </summary>
UITextureInfo emptyTextureInfo;

private SuperManager sp;

/// <summary>
/// Current page index of each list, changed only in whole steps of plus or minus one and kept when
/// the tab changes.
/// </summary>
float bikeScrollPage=0.0f;
float utilScrollPage=0.0f;

/// <summary>
/// Seconds left before swipes are read again; every page change resets it to SCROLL_RESET_COUNTER,
/// so one held swipe moves only one page per 0.2 s.
/// </summary>
float lastScrolledCounter=0.0f;
float SCROLL_RESET_COUNTER=0.2f;

/// <summary>
/// False after Create and Show, true after Hide.
/// </summary>
public bool IsScreenHidden;
	

	/// <summary>
	/// Keeps the SuperManager that the play button uses to reset and start a run.
	/// </summary>
	public Store(SuperManager sp) {
		instance=this;
		this.sp=sp;
	}
	
	public void Create(UIToolkit storeToolkit, UIToolkit dialogToolkit) {
		               
		// The dialog is built first because the tab switch later in this method calls HideDialog,
		// which needs dialogLayout to exist.
		CreateDialog(dialogToolkit);
		
		this.storeToolkit = storeToolkit;
		IsScreenHidden=false;
		
		fontBalanceCoins=new UIText(storeToolkit,"batmanA30StoreCoin","batmanA30StoreCoin");
		fontPriceCoins=new UIText(storeToolkit,"transformer30sStoreRacer","transformer30sStoreRacer");
		fontDescription=new UIText(storeToolkit,"batman20StoreDescription","batman20StoreDescription");
		fontDescription.wrapMode=UITextLineWrapMode.AlwaysHyphenate;
		fontDescription.lineSpacing=2.4f;
	
		uiStoreLayout=new UIAbsoluteLayout();
		uiStoreLayout.beginUpdates();
		uiStoreLayout.positionFromTopLeft(0,0);
		uiStoreLayout.endUpdates();
		uiStoreLayout.endUpdates();
		
		uiStoreLayout.beginUpdates();
		
		Bg=UIButton.create(storeToolkit,"storebg","storebg");
		Bg.positionFromTopLeft(0,0);
		Bg.refreshPosition();
		
		// Placed with top-right anchoring so the number grows leftward; later refreshes reapply
		// the same anchor after changing the text.
		balanceCoins=fontBalanceCoins.addTextInstance(GameConst.pref.BalanceCoins+" ",0,0);
		balanceCoins.positionFromTopRight(0.145f,0.104166664f);
		// Parenting to Bg ties the balance to the background that the store layout holds.
		balanceCoins.parentUIObject=Bg;
		balanceCoins.refreshPosition();
		
		coinLabel=UIButton.create(this.storeToolkit,"coin","coin");
		coinLabel.positionFromTopLeft(0.15125f,0.114583336f);
		coinLabel.refreshPosition();
		coinLabel.parentUIObject=Bg;
		
		leftButton=UIButton.create(this.storeToolkit,"arrowLeft","arrowLeft");
		leftButton.positionFromTopLeft(0.46375f,0.114583336f);
		leftButton.refreshPosition();
		leftButton.parentUIObject=Bg;
		
		rightButton=UIButton.create(this.storeToolkit,"arrowRight","arrowRight");
		rightButton.positionFromTopRight(0.46375f,0.114583336f);
		rightButton.refreshPosition();
		rightButton.parentUIObject=Bg;
		
		emptyTextureInfo=new UITextureInfo();
		// The lookup result replaces the fresh instance; the size both list builders read comes
		// from the "empty" entry.
		storeToolkit.textureDetails.TryGetValue("empty",out emptyTextureInfo);
		
		
		// Both lists need the fonts and emptyTextureInfo set above, and Bg, which they parent
		// themselves to.
		createBikeScrollableChilds();
		createUtilScrollableChilds();
		
		playButton=UIButton.create(this.storeToolkit,"playButtonNormal","playButtonSelect",0,0);
		playButton.allowTouchBeganWhenMovedOver=true;
		playButton.positionFromTopRight(0.8575f,0);
		// The touch area is widened by 10 on each edge while the button is highlighted.
		playButton.highlightedTouchOffsets=new UIEdgeOffsets(10);
		playButton.parentUIObject=Bg;
		
		
		backButton=UIButton.create(this.storeToolkit,"backButtonNormal","backButtonSelect",0,0);
		backButton.allowTouchBeganWhenMovedOver=true;
		backButton.positionFromTopLeft(0.8575f,0);
		backButton.highlightedTouchOffsets=new UIEdgeOffsets(10);
		backButton.parentUIObject=Bg;
		
		bikeButton=UIToggleButton.create(this.storeToolkit,"bikeButtonNormal","bikeButtonSelect","bikeButtonSelect");
		bikeButton.allowTouchBeganWhenMovedOver=true;
		bikeButton.positionFromTopLeft(0.2125f,0.06875f);
		bikeButton.highlightedTouchOffsets=new UIEdgeOffsets(0);
		bikeButton.parentUIObject=Bg;
		
		
		utilitiesButton=UIToggleButton.create(this.storeToolkit,"utilitiesButtonNormal","utilitiesButtonSelect","utilitiesButtonSelect");
		utilitiesButton.allowTouchBeganWhenMovedOver=true;
		utilitiesButton.positionFromTopLeft(0.2125f,0.43333334f);
		utilitiesButton.highlightedTouchOffsets=new UIEdgeOffsets(0);
		utilitiesButton.parentUIObject=Bg;
		utilitiesButton.refreshPosition();
		

		
//Event Handlers
		backButton.onTouchUp+=backButton_OnTouchUp;
		
		playButton.onTouchUp+=playButton_OnTouchUp;
		
		leftButton.onTouchUp+=leftButton_OnTouchUp;
			
		rightButton.onTouchUp+=rightButton_OnTouchUp;

		// Selecting one tab deselects the other and shows the matching list: bike selected gives
		// tab 0, bike deselected falls back to tab 1, and the utilities handler mirrors this.
		bikeButton.onToggle+=delegate(UIToggleButton sender,bool selected){
				utilitiesButton.selected=!selected;
				TabButton_OnTouchUp(sender,selected ? 0 : 1);

		};
		utilitiesButton.onToggle+=delegate(UIToggleButton sender,bool selected){
				bikeButton.selected=!selected;
				TabButton_OnTouchUp(sender,selected ? 1 : 0);
		};
				
		// Starting state is the utilities tab selected and its list on screen, with the bike list
		// parked off-screen.
		bikeButton.selected=false;
		utilitiesButton.selected=true;
		TabButton_OnTouchUp(this,1);
		
		// Bg joins the layout only after all its children are parented to it.
		uiStoreLayout.addChild(Bg);
			
		uiStoreLayout.endUpdates();
		
		uiStoreLayout.endUpdates();
		
		// CreateDialog leaves the popup visible; it is moved away here as the last setup step.
		HideDialog();
	}
	
	public UIToolkit dialogToolkit;
	public UIAbsoluteLayout dialogLayout;
	public UIButton dialogBG;
	public UIButton dialogCloseBtn;
	public UIButton getFreeCoinsBtn;
	
	public  bool isDialogHidden;
	
	
	
	/// <summary>
	/// Builds the free-coins popup: a background image with a get-free-coins button and a close
	/// button parented to it. It starts with isDialogHidden false, so Create hides it afterwards.
	/// </summary>
	public void CreateDialog(UIToolkit kit){
		isDialogHidden=false;
		dialogToolkit=kit;
		dialogLayout=new UIAbsoluteLayout();
		dialogLayout.beginUpdates();
		dialogLayout.positionFromCenter(0,0);
		dialogLayout.endUpdates();
		dialogLayout.endUpdates();
		dialogLayout.beginUpdates();

		
		dialogBG=UIButton.create(dialogToolkit,"popupScreen","popupScreen",0,0,-9);

		dialogLayout.matchSizeToContentSize ();
		dialogLayout.refreshPosition();
		dialogBG.refreshPosition();

		

			getFreeCoinsBtn=UIButton.create(dialogToolkit,"getfreecoinsNormal","getfreecoinsHover",0,0,-10);
			getFreeCoinsBtn.parentUIObject=dialogBG;
			getFreeCoinsBtn.positionFromCenter(1f/8,0);
			getFreeCoinsBtn.refreshPosition();
			// Requests free coins through MyTapjoyCall and closes the popup straight away.
			getFreeCoinsBtn.onTouchUp+=delegate{
				MyTapjoyCall.instance.TapjoyGetFreeCoins();
				HideDialog();
				
			};
					
			dialogCloseBtn=UIButton.create(dialogToolkit,"popupCross","popupCross",0,0,-10);
			dialogCloseBtn.parentUIObject=dialogBG;
			
			dialogCloseBtn.positionFromTopRight(-1f/80,-1f/48);
			dialogCloseBtn.refreshPosition();

			dialogCloseBtn.onTouchUp+=delegate(UIButton obj) {
			
				HideDialog();
		
			};

			
			// The background joins the layout after its buttons are parented, then is recentred
			// with its final offset.
			this.dialogLayout.addChild(dialogBG);
		
			dialogBG.positionFromCenter(3f/8,0);
			dialogBG.refreshPosition();

			dialogLayout.endUpdates();
	}
	
	public void  getCoinButton_Press(object obj)	{
			HideDialog();
			
	}
	
	/// <summary>
	/// Moves the popup to 100,100 from the top-left, far off-screen, instead of disabling it;
	/// ShowDialog brings it back to the centre. Tab switches, Hide, Show and both dialog buttons
	/// call this, so the popup is closed whenever the view changes.
	/// </summary>
	public void HideDialog(){
		isDialogHidden=true;
		dialogLayout.positionFromTopLeft(100,100);
		dialogLayout.refreshPosition();
	}
	
	/// <summary>
	/// Opened by the purchase and upgrade handlers when the balance does not exceed the price.
	/// </summary>
	public void ShowDialog(){
		isDialogHidden=false;
		dialogLayout.positionFromCenter(0,0);
		dialogLayout.refreshPosition();		
	}

	
	
	/// <summary>
	/// Builds three bike pages inside a horizontal scroller that does not scroll on direct drags;
	/// paging goes through bikeScrollTo. Page 0 has only an equip toggle, page 1 has a price, a
	/// lock-aware image and a buy button that unlocks and then shows an equip toggle, and page 2
	/// has an image and a buy button with no handler.
	/// </summary>
	public void createBikeScrollableChilds(){
		
		// The 400 matches the spacing set at the end and the 400-unit step in bikeScrollTo, so one
		// page change moves exactly one container.
		bikeScrollable = new UIScrollableHorizontalLayout(400);
		bikeScrollable.dontDoImplicitTouchScroll=true;
		bikeScrollable.beginUpdates();
		
		bikeScrollable.alignMode=UIAbstractContainer.UIContainerAlignMode.Center;
		bikeScrollable.positionFromTopLeft(0.325f,3.0f/36);
		bikeScrollable.setSize(emptyTextureInfo.sourceSize.x,emptyTextureInfo.sourceSize.y);
		bikeScrollable.hidden=false;
		
		bikeScrollable.refreshAnchorInformation();
		bikeScrollable.refreshPosition();
		
		bikeScrollable.endUpdates();


		
		// Runs for i = 0, 1 and 2, since the int index is compared against the float 3.0.
		for(int i=0;i<TOTAL_BIKE_PAGES;i++){
			UITouchableSprite container;
			
				// Each page is an empty-textured button used as a container; every item on the
				// page is parented to it so the scroller moves them together.
				container=UIButton.create(storeToolkit,"empty","empty");
				if(i==0){
					// A static on UIText, so the value stays set for any text laid out after this
					// point.
					UIText.ASCII_LINEHEIGHT_REFERENCE=56;
					
					UITextInstance bikeName=fontPriceCoins.addTextInstance(StoreItems._BikeNames[0],0,0);
					bikeName.positionFromTopLeft(0,0.041666668f);
					bikeName.parentUIObject=container;
					bikeName.refreshAnchorInformation();
					bikeName.refreshPosition();
					
					UITextInstance bikeDescription=fontDescription.addTextInstance(StoreItems._BikeDescription[0],0,0);
					bikeDescription.positionFromTopLeft(0.3f,0.18333334f);
					bikeDescription.parentUIObject=container;
				
					UIButton bikeImage=UIButton.create(storeToolkit,"bike1","bike1");
					bikeImage.positionFromTopLeft(0.06375f,0.18333334f);
					bikeImage.parentUIObject=container;
					

					equipButtons[0]=UIToggleButton.create(storeToolkit,"equipButton","equipedButton","equipedButton");
					equipButtons[0].positionFromTopRight(0.39875f,0.1875f);
					equipButtons[0].parentUIObject=container;
					// Starts selected only when rider 0 is the saved active rider.
					equipButtons[0].selected=GameConst.pref.getActiveRiderIndex()==0;
					
					// Any tap makes rider 0 active and leaves it selected, even a tap that would
					// toggle it off.
					equipButtons[0].onToggle+=delegate(UIToggleButton sender,bool selected){
						GameConst.pref.setActiveRiderIndex(0);
						foreach(UIToggleButton tb in equipButtons)
							tb.selected=false;
						
						equipButtons[0].selected=true;
					};
					
				}
				else if(i==1){
					UITextInstance bikeName=fontPriceCoins.addTextInstance(StoreItems._BikeNames[1],0,0);
					bikeName.positionFromTopLeft(0,0.041666668f);
					bikeName.parentUIObject=container;
					bikeName.refreshAnchorInformation();
					bikeName.refreshPosition();
					
					UITextInstance bikePrice=fontPriceCoins.addTextInstance(StoreItems._BikePrices[1].ToString(),0,0);
					bikePrice.positionFromTopRight(0,0.1875f);
					bikePrice.parentUIObject=container;
					
					UITextInstance bikeDescription=fontDescription.addTextInstance(StoreItems._BikeDescription[1],0,0);
					bikeDescription.positionFromTopLeft(0.3f,0.18333334f);
					bikeDescription.parentUIObject=container;
					
					// The image reflects the unlock state read once at build time; the buy handler
					// swaps it on purchase.
					UIButton bikeImage=UIButton.create(storeToolkit,(GameConst.pref._isRiderUnlocked[1] ? "bike2" : "bike2lock"),(GameConst.pref._isRiderUnlocked[1] ? "bike2" : "bike2lock"));
					bikeImage.positionFromTopLeft(0.06375f,0.18333334f);
					bikeImage.parentUIObject=container;
					
					equipButtons[1]=UIToggleButton.create(storeToolkit,"equipButton","equipedButton","equipedButton");
					equipButtons[1].positionFromTopRight(0.39875f,0.1875f);
					equipButtons[1].parentUIObject=container;
					equipButtons[1].selected=GameConst.pref.getActiveRiderIndex()==1;
					
					equipButtons[1].onToggle+=delegate(UIToggleButton sender,bool selected){
						GameConst.pref.setActiveRiderIndex(1);
						foreach(UIToggleButton tb in equipButtons)
							tb.selected=false;
				
						equipButtons[1].selected=true;
					};

				// While rider 1 is locked its equip toggle is parked off-screen and a buy button
				// sits in its spot; if already unlocked at build time, no buy button is created.
				if(!GameConst.pref.isRiderIndexUnlocked(1)){
						equipButtons[1].positionFromTop(1000,1000);
						equipButtons[1].refreshPosition();
				
				
					UIButton buyButton=UIButton.create(storeToolkit,"buyButton","buyButton");
					
					buyButton.positionFromTopRight(0.39875f,0.1875f);
					buyButton.parentUIObject=container;
					
					buyButton.onTouchUp+=delegate(UIButton obj) {
						// Checked again at tap time as the handler stays attached after a
						// purchase.
						if(!GameConst.pref.isRiderIndexUnlocked(1)) {
							// The balance must be strictly greater than the price: with a price of
							// 500, a balance of 500 opens the dialog and 501 buys, leaving 1.
							if(GameConst.pref.BalanceCoins>StoreItems._BikePrices[1]){
								bikeImage.setSpriteImage("bike2");
								bikeImage.setSize(262,127);
								GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._BikePrices[1];
								GameConst.pref.unlockRiderIndex(1);
								buyButton.hidden=true;
								// The equip toggle takes the buy button's current position before
								// the buy button is moved off-screen, so it lands on screen in
								// that spot.
								equipButtons[1].position=buyButton.position;
								buyButton.positionFromTop(1000);
								buyButton.refreshPosition();
								// Saved right after the deduction and unlock so both persist
								// together.
								GameConst.pref.savePrefs();
								bikePrice.text=string.Empty;
								balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
								balanceCoins.positionFromTopRight(0.145f,0.104166664f);
								balanceCoins.refreshPosition();
								equipButtons[1].hidden=false;
								// Unlocked but not equipped; the player still taps the toggle to
								// make rider 1 active.
								equipButtons[1].selected=false;
								equipButtons[1].refreshPosition();
								
							}
							else{
								ShowDialog();
								
							}
						}
					};
				}
					
				}
				else if(i==2){
					UITextInstance bikeName=fontPriceCoins.addTextInstance(StoreItems._BikeNames[2],0,0);
					bikeName.positionFromTopLeft(0,0.041666668f);
					bikeName.parentUIObject=container;
					bikeName.refreshAnchorInformation();
					bikeName.refreshPosition();
					
					UITextInstance bikeDescription=fontDescription.addTextInstance(StoreItems._BikeDescription[2],0,0);
					bikeDescription.positionFromTopLeft(0.3f,0.18333334f);
					bikeDescription.parentUIObject=container;
					
					UIButton 	bikeImage=UIButton.create(storeToolkit,"comingsoonBike","comingsoonBike");
					bikeImage.positionFromTopLeft(0.06375f,0.18333334f);
					bikeImage.parentUIObject=container;
					
				
					UIButton buyButton=UIButton.create(storeToolkit,"buyButton","buyButton");
					
					buyButton.positionFromTopRight(0.39875f,0.1875f);
					buyButton.parentUIObject=container;
				}
				
				// Anchors are refreshed after all children are parented, and containers are
				// appended in loop order, which is the page order.
				container.refreshAnchorInformation();
				container.refreshPosition();
				
				bikeScrollable.addChild(container);
		}
		bikeScrollable.refreshPosition();
		bikeScrollable.parentUIObject=Bg;
		bikeScrollable.spacing=400;
	}
	
	
	/// <summary>
	/// Builds five utility pages with the same scroller setup as the bike list. Each page repeats
	/// one pattern on its own level field (MagnetLvl, RockLvl, GhostLvl, RocketLvl, Coin2Lvl) and
	/// its own price and description arrays: name, next-level price, centred description, progress
	/// bar in a frame, centred icon and upgrade button. Levels are read as 1 to 4; prices are
	/// indexed by level minus 1 only below 4, descriptions by level minus 1 at every level, so
	/// description arrays need four entries and price arrays three.
	/// </summary>
	public void createUtilScrollableChilds(){
		
		utilScrollable = new UIScrollableHorizontalLayout(400);
		utilScrollable.dontDoImplicitTouchScroll=true; 
		utilScrollable.beginUpdates();
		
		utilScrollable.alignMode=UIAbstractContainer.UIContainerAlignMode.Center;
		utilScrollable.positionFromTopLeft(0.325f,3.0f/36);
		utilScrollable.setSize(emptyTextureInfo.sourceSize.x,emptyTextureInfo.sourceSize.y);
		utilScrollable.hidden=false;
		
		utilScrollable.refreshAnchorInformation();
		utilScrollable.refreshPosition();
		
		utilScrollable.endUpdates();

		
		// Runs for i = 0 to 4, one page per utility.
		for(int i=0;i<TOTAL_UTIL_PAGES;i++){
			UITouchableSprite container;
			container=UIButton.create(storeToolkit,"empty","empty");
			if(i==0){
				
				UITextInstance utilName=fontPriceCoins.addTextInstance(StoreItems._MagnetName,0,0);
				utilName.positionFromTopLeft(0,1f/48);
				utilName.parentUIObject=container;

				// Always created, but given text and a parent only below the level cap; at level 4
				// it stays empty.
				UITextInstance upgradePrice=fontPriceCoins.addTextInstance(string.Empty,0,0);
				if(GameConst.pref.MagnetLvl<4){
					upgradePrice.text=StoreItems._MagnetPrice[GameConst.pref.MagnetLvl-1].ToString();
					upgradePrice.positionFromTopRight(0,0.16666667f);
					upgradePrice.parentUIObject=container;
				}
				
				
				
				
				UIText.ASCII_LINEHEIGHT_REFERENCE=56;
				
				// Centred on the point (198, 260) in MyScreen units: half the text size is
				// subtracted, then the result is divided by the screen size to get fractions. For
				// text 100 wide and 40 high on an 800 by 480 MyScreen, top is 240/480 = 0.5 and
				// left is 148/800 = 0.185.
				UITextInstance utilDescription=fontDescription.addTextInstance(StoreItems._MagnetDiscription[GameConst.pref.MagnetLvl-1],0,0,1,1,Color.white,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
				utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
				utilDescription.parentUIObject=container;					

				
				UIProgressBar upgradeFill=UIProgressBar.create(storeToolkit,"yellow2",0,0,false,-4);
				upgradeFill.resizeTextureOnChange=true;
				// Each level adds 0.335 of fill: level 1 gives 0, level 2 gives 0.335, level 3
				// gives 0.67 and level 4 gives 1.005, just past full.
				upgradeFill.value=(GameConst.pref.MagnetLvl-1f)*0.335f;
				upgradeFill.positionFromTopLeft(0.41125f,1f/96);
				
				
				UIButton upgradeBarFrame=UIButton.create(storeToolkit,"upgradebar","upgradebar",0,0,-6);
				upgradeBarFrame.positionFromTopLeft(0.40625f,0);
				upgradeBarFrame.parentUIObject=container;
				upgradeBarFrame.refreshAnchorInformation();
				upgradeBarFrame.refreshPosition();
				
				upgradeFill.parentUIObject=container;
				upgradeFill.refreshAnchorInformation();
				upgradeFill.refreshPosition();

				
				
				UIButton utilitiesImage = UIButton.create(storeToolkit,"magnet","magnet");
				// The icon is centred on (214, 130) in MyScreen units in the same way as the
				// description.
				utilitiesImage.positionFromTopLeft((130-utilitiesImage.height/2)/MyScreen.height,(214-utilitiesImage.width/2)/MyScreen.width);
				utilitiesImage.parentUIObject=container;
				
				UIButton upgradeButton=UIButton.create(storeToolkit,"upgradeNormal","upgradeNormal",0,0,-1);
				upgradeButton.positionFromTopRight(0.39875f,0.1875f);
				upgradeButton.parentUIObject=container;
				
				// Below level 4 it pays when the balance exceeds the next-level price, raises the
				// level, updates the bar and saves; otherwise it opens the dialog. At level 4 the
				// whole body is skipped, so taps do nothing.
				upgradeButton.onTouchUp+=delegate(UIButton obj) {
					if(GameConst.pref.MagnetLvl<4){
					if(GameConst.pref.BalanceCoins>StoreItems._MagnetPrice[GameConst.pref.MagnetLvl-1]){
						GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._MagnetPrice[GameConst.pref.MagnetLvl-1];
						GameConst.pref.MagnetLvl=GameConst.pref.MagnetLvl+1;
						upgradeFill.value=(GameConst.pref.MagnetLvl-1)*0.335f;	
						GameConst.pref.savePrefs();
						// Reaching the cap clears the price text; below it the price for the new
						// level is shown.
						if(GameConst.pref.MagnetLvl==4){	
						upgradePrice.text=string.Empty;	
							upgradePrice.positionFromTop(10);
						}
						else{
				
						upgradePrice.text=StoreItems._MagnetPrice[GameConst.pref.MagnetLvl-1].ToString();
						}
					}else{
							ShowDialog();
						}
						// The balance and description are refreshed on both outcomes; after a
						// shortage they show the same values as before.
						balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
					
						balanceCoins.positionFromTopRight(0.145f,0.104166664f);
					balanceCoins.refreshPosition();
					balanceCoins.refreshAnchorInformation();
					
					
					// Re-centred after the text changes because the offset depends on the new
					// width and height.
					utilDescription.text=StoreItems._MagnetDiscription[GameConst.pref.MagnetLvl-1];
					
						utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
						utilDescription.refreshAnchorInformation();
					}
				};

			}
			else if(i==1){
				
				// Same pattern as the magnet page, driven by RockLvl, _RockPrice and
				// _RockDiscription.
				UITextInstance 	utilName=fontPriceCoins.addTextInstance(StoreItems._RockName,0,0);
				utilName.positionFromTopLeft(0,0);
				utilName.parentUIObject=container;

				UITextInstance upgradePrice=fontPriceCoins.addTextInstance(string.Empty,0,0);
				if(GameConst.pref.RockLvl<4){
					upgradePrice.text=StoreItems._RockPrice[GameConst.pref.RockLvl-1].ToString();
					upgradePrice.positionFromTopRight(0,0.16666667f);
					upgradePrice.parentUIObject=container;
				}
			
				
				UITextInstance utilDescription=fontDescription.addTextInstance(StoreItems._RockDiscription[GameConst.pref.RockLvl-1],0,0,1,1,Color.white,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
				utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
				utilDescription.parentUIObject=container;					

				
				UIProgressBar upgradeFill=UIProgressBar.create(storeToolkit,"yellow2",0,0,false,-4);
				upgradeFill.resizeTextureOnChange=true;
				upgradeFill.value=(GameConst.pref.RockLvl-1f)*0.335f;
				upgradeFill.positionFromTopLeft(0.41125f,1f/96);
				
				
				UIButton upgradeBarFrame=UIButton.create(storeToolkit,"upgradebar","upgradebar",0,0,-6);
				upgradeBarFrame.positionFromTopLeft(0.40625f,0);
				upgradeBarFrame.parentUIObject=container;
				upgradeBarFrame.refreshAnchorInformation();
				upgradeBarFrame.refreshPosition();
				
				upgradeFill.parentUIObject=container;
				upgradeFill.refreshAnchorInformation();
				upgradeFill.refreshPosition();
				
				
				UIButton utilitiesImage = UIButton.create(storeToolkit,"invinsible","invinsible");
				utilitiesImage.positionFromTopLeft((130-utilitiesImage.height/2)/MyScreen.height,(214-utilitiesImage.width/2)/MyScreen.width);
				utilitiesImage.parentUIObject=container;
				
				UIButton upgradeButton=UIButton.create(storeToolkit,"upgradeNormal","upgradeNormal",0,0,-1);
				upgradeButton.positionFromTopRight(0.39875f,0.1875f);
				upgradeButton.parentUIObject=container;
				
				upgradeButton.onTouchUp+=delegate(UIButton obj) {
					if(GameConst.pref.RockLvl<4){
					if(GameConst.pref.BalanceCoins>StoreItems._RockPrice[GameConst.pref.RockLvl-1]){
						GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._RockPrice[GameConst.pref.RockLvl-1];
						GameConst.pref.RockLvl=GameConst.pref.RockLvl+1;
				
						// The level is raised before the fill is computed, so a move from level 2
						// to 3 sets 0.67.
						upgradeFill.value=(GameConst.pref.RockLvl-1)*0.335f;
						GameConst.pref.savePrefs();
						if(GameConst.pref.RockLvl==4){	
							upgradePrice.text=string.Empty;	
							upgradePrice.positionFromTop(10);
							}
							else{
							
							upgradePrice.text=StoreItems._RockPrice[GameConst.pref.RockLvl-1].ToString();
							}
					}else{
							ShowDialog();
						}
					balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
					
					balanceCoins.positionFromTopRight(0.145f,0.104166664f);
					balanceCoins.refreshPosition();
					balanceCoins.refreshAnchorInformation();
					
					utilDescription.text=StoreItems._RockDiscription[GameConst.pref.RockLvl-1];
					utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
					utilDescription.refreshAnchorInformation();
					}
				};
				
				
			}
			else if(i==2){
				// Same pattern as the magnet page, driven by GhostLvl, _GhostPrice and
				// _GhostDiscription.
				UITextInstance utilName=fontPriceCoins.addTextInstance(StoreItems._GhostName,0,0);
				utilName.positionFromTopLeft(0,0);
				utilName.parentUIObject=container;
	
				UITextInstance upgradePrice=fontPriceCoins.addTextInstance(string.Empty,0,0);
				if(GameConst.pref.GhostLvl<4){
					upgradePrice.text=StoreItems._GhostPrice[GameConst.pref.GhostLvl-1].ToString();
					upgradePrice.positionFromTopRight(0,0.16666667f);
					upgradePrice.parentUIObject=container;
				}
				
				
				UITextInstance utilDescription=fontDescription.addTextInstance(StoreItems._GhostDiscription[GameConst.pref.GhostLvl-1],0,0,1,1,Color.white,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
				utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
				utilDescription.parentUIObject=container;					

				
				UIProgressBar upgradeFill=UIProgressBar.create(storeToolkit,"yellow2",0,0,false,-4);
				upgradeFill.resizeTextureOnChange=true;
				upgradeFill.value=(GameConst.pref.GhostLvl-1f)*0.335f;
				upgradeFill.positionFromTopLeft(0.41125f,1f/96);
				
				
				UIButton upgradeBarFrame=UIButton.create(storeToolkit,"upgradebar","upgradebar",0,0,-6);
				upgradeBarFrame.positionFromTopLeft(0.40625f,0);
				upgradeBarFrame.parentUIObject=container;
				upgradeBarFrame.refreshAnchorInformation();
				upgradeBarFrame.refreshPosition();
				upgradeBarFrame.onTouchUp+=delegate(UIButton obj) {
				};
				
				upgradeFill.parentUIObject=container;
				upgradeFill.refreshAnchorInformation();
				upgradeFill.refreshPosition();
				
				UIButton utilitiesImage = UIButton.create(storeToolkit,"fireballicon","fireballicon");
				utilitiesImage.positionFromTopLeft((130-utilitiesImage.height/2)/MyScreen.height,(214-utilitiesImage.width/2)/MyScreen.width);
				utilitiesImage.parentUIObject=container;
				
				UIButton upgradeButton=UIButton.create(storeToolkit,"upgradeNormal","upgradeNormal",0,0,-1);
				upgradeButton.positionFromTopRight(0.39875f,0.1875f);
				upgradeButton.parentUIObject=container;
				
				upgradeButton.onTouchUp+=delegate(UIButton obj) {
					
					if(GameConst.pref.GhostLvl<4){
					if(GameConst.pref.BalanceCoins>StoreItems._GhostPrice[GameConst.pref.GhostLvl-1]){
						GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._GhostPrice[GameConst.pref.GhostLvl-1];
						GameConst.pref.GhostLvl=GameConst.pref.GhostLvl+1;
						upgradeFill.value=(GameConst.pref.GhostLvl-1)*0.335f;	
						GameConst.pref.savePrefs();
						if(GameConst.pref.GhostLvl==4){
							
							upgradePrice.text=string.Empty;	
							upgradePrice.positionFromTop(10);
						}
						else{
							
							upgradePrice.text=StoreItems._GhostPrice[GameConst.pref.GhostLvl-1].ToString();
						}
					}else{
							ShowDialog();
						}
					balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
					
					
					balanceCoins.positionFromTopRight(0.145f,0.104166664f);
					balanceCoins.refreshPosition();
					balanceCoins.refreshAnchorInformation();
					
					utilDescription.text=StoreItems._GhostDiscription[GameConst.pref.GhostLvl-1];
					utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
					utilDescription.refreshAnchorInformation();
					}
				};
			}
			else if(i==3){
				// Same pattern as the magnet page, driven by RocketLvl, _RocketPrice and
				// _RocketDiscription; here prefs are saved before the bar is updated.
				UITextInstance utilName=fontPriceCoins.addTextInstance(StoreItems._RocketName,0,0);
				utilName.positionFromTopLeft(0,0);
				utilName.parentUIObject=container;
				
				UITextInstance upgradePrice=fontPriceCoins.addTextInstance(string.Empty,0,0);
				if(GameConst.pref.RocketLvl<4){
					upgradePrice.text=StoreItems._RocketPrice[GameConst.pref.RocketLvl-1].ToString();
					upgradePrice.positionFromTopRight(0,0.16666667f);
					upgradePrice.parentUIObject=container;
				}

				
				
				UITextInstance utilDescription=fontDescription.addTextInstance(StoreItems._RocketDiscription[GameConst.pref.RocketLvl-1],0,0,1,1,Color.white,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
				utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
				utilDescription.parentUIObject=container;					

				
				UIProgressBar upgradeFill=UIProgressBar.create(storeToolkit,"yellow2",0,0,false,-4);
				upgradeFill.resizeTextureOnChange=true;
				upgradeFill.value=(GameConst.pref.RocketLvl-1f)*0.335f;
				upgradeFill.positionFromTopLeft(0.41125f,1f/96);
				
				
				UIButton upgradeBarFrame=UIButton.create(storeToolkit,"upgradebar","upgradebar",0,0,-6);
				upgradeBarFrame.positionFromTopLeft(0.40625f,0);
				upgradeBarFrame.parentUIObject=container;
				upgradeBarFrame.refreshAnchorInformation();
				upgradeBarFrame.refreshPosition();
				upgradeBarFrame.onTouchUp+=delegate(UIButton obj) {
				};
				
				upgradeFill.parentUIObject=container;
				upgradeFill.refreshAnchorInformation();
				upgradeFill.refreshPosition();
				
				UIButton utilitiesImage = UIButton.create(storeToolkit,"rocket","rocket");
				utilitiesImage.positionFromTopLeft((130-utilitiesImage.height/2)/MyScreen.height,(214-utilitiesImage.width/2)/MyScreen.width);
				utilitiesImage.parentUIObject=container;
				
				UIButton upgradeButton=UIButton.create(storeToolkit,"upgradeNormal","upgradeNormal",0,0,-1);
				upgradeButton.positionFromTopRight(0.39875f,0.1875f);
				upgradeButton.parentUIObject=container;
				
				upgradeButton.onTouchUp+=delegate(UIButton obj) {
					if(GameConst.pref.RocketLvl<4){
					if(GameConst.pref.BalanceCoins>StoreItems._RocketPrice[GameConst.pref.RocketLvl-1]){
						GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._RocketPrice[GameConst.pref.RocketLvl-1];
						GameConst.pref.RocketLvl=GameConst.pref.RocketLvl+1;
						GameConst.pref.savePrefs();
						upgradeFill.value=(GameConst.pref.RocketLvl-1)*0.335f;	
						if(GameConst.pref.RocketLvl==4){
							
							upgradePrice.text=string.Empty;	
							upgradePrice.positionFromTop(10);
						}
						else{
							
							upgradePrice.text=StoreItems._RocketPrice[GameConst.pref.RocketLvl-1].ToString();
						}
					}else{
							ShowDialog();
						}
					balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
					
					balanceCoins.positionFromTopRight(0.145f,0.104166664f);
					balanceCoins.refreshPosition();
					balanceCoins.refreshAnchorInformation();
					
					utilDescription.text=StoreItems._RocketDiscription[GameConst.pref.RocketLvl-1];
					utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
					utilDescription.refreshAnchorInformation();
					}
				};
			}
			else if(i==4){
				// Same pattern as the magnet page, driven by Coin2Lvl, _Coin2Price and
				// _Coin2Discription.
				UITextInstance utilName=fontPriceCoins.addTextInstance(StoreItems._Coin2Name,0,0);
				utilName.positionFromTopLeft(0,0);
				utilName.parentUIObject=container;
				
				UITextInstance upgradePrice=fontPriceCoins.addTextInstance(string.Empty,0,0);
				
				if(GameConst.pref.Coin2Lvl<4){
					upgradePrice.text=StoreItems._Coin2Price[GameConst.pref.Coin2Lvl-1].ToString();
					upgradePrice.positionFromTopRight(0,0.16666667f);
					upgradePrice.parentUIObject=container;
				}

				UITextInstance utilDescription=fontDescription.addTextInstance(StoreItems._Coin2Discription[GameConst.pref.Coin2Lvl-1],0,0,1,1,Color.white,UITextAlignMode.Center,UITextVerticalAlignMode.Middle);
				utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
				utilDescription.parentUIObject=container;					

				
				UIProgressBar upgradeFill=UIProgressBar.create(storeToolkit,"yellow2",0,0,false,-4);
				upgradeFill.resizeTextureOnChange=true;
				upgradeFill.value=(GameConst.pref.Coin2Lvl-1f)*0.335f;
				upgradeFill.positionFromTopLeft(0.41125f,1f/96);
				
				
				UIButton upgradeBarFrame=UIButton.create(storeToolkit,"upgradebar","upgradebar",0,0,-6);
				upgradeBarFrame.positionFromTopLeft(0.40625f,0);
				upgradeBarFrame.parentUIObject=container;
				upgradeBarFrame.refreshAnchorInformation();
				upgradeBarFrame.refreshPosition();
				upgradeBarFrame.onTouchUp+=delegate(UIButton obj) {
				};
				upgradeFill.parentUIObject=container;
				upgradeFill.refreshAnchorInformation();
				upgradeFill.refreshPosition();
				
				UIButton utilitiesImage = UIButton.create(storeToolkit,"coinUpgrade","coinUpgrade");
				utilitiesImage.positionFromTopLeft((130-utilitiesImage.height/2)/MyScreen.height,(214-utilitiesImage.width/2)/MyScreen.width);
				utilitiesImage.parentUIObject=container;
				
				UIButton upgradeButton=UIButton.create(storeToolkit,"upgradeNormal","upgradeNormal",0,0,-1);
				upgradeButton.positionFromTopRight(0.39875f,0.1875f);
				upgradeButton.parentUIObject=container;
				
				upgradeButton.onTouchUp+=delegate(UIButton obj) {
					if(GameConst.pref.Coin2Lvl<4){
					if(GameConst.pref.BalanceCoins>StoreItems._Coin2Price[GameConst.pref.Coin2Lvl-1]){
						GameConst.pref.BalanceCoins=GameConst.pref.BalanceCoins-StoreItems._Coin2Price[GameConst.pref.Coin2Lvl-1];
						GameConst.pref.Coin2Lvl=GameConst.pref.Coin2Lvl+1;
						upgradeFill.value=(GameConst.pref.Coin2Lvl-1)*0.335f;	
						GameConst.pref.savePrefs();
						if(GameConst.pref.Coin2Lvl==4){
							
							upgradePrice.text=string.Empty;	
							upgradePrice.positionFromTop(10);
						}
						else{
							
							upgradePrice.text=StoreItems._Coin2Price[GameConst.pref.Coin2Lvl-1].ToString();
						}
					}else{
							ShowDialog();
						}
					balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
					
						balanceCoins.positionFromTopRight(0.145f,0.104166664f);
					balanceCoins.refreshPosition();
					balanceCoins.refreshAnchorInformation();
					
					utilDescription.text=StoreItems._Coin2Discription[GameConst.pref.Coin2Lvl-1];
					utilDescription.positionFromTopLeft((260-utilDescription.height/2)/MyScreen.height,(198-utilDescription.width/2)/MyScreen.width);
					
					utilDescription.refreshAnchorInformation();
					}
				};
			}
		// Refreshed after all children are parented, then appended so pages keep loop order.
		container.refreshAnchorInformation();
			container.refreshPosition();
			
			utilScrollable.addChild(container);
		}
		utilScrollable.refreshPosition();
		utilScrollable.parentUIObject=Bg;
		utilScrollable.spacing=400;
	}

		
	
	/// <summary>
	/// Maps 0 to the bike list and 1 to the utilities list; any other index changes nothing.
	/// </summary>
	void TabButton_OnTouchUp (object sender,int tabIndex) {
		switch (tabIndex) {
			case 0:
				
				BikeTab();
				
				break;
			case 1:
				UtilitiesTab();
				
				
			
				break;

		}
	}
	
/// <summary>
/// Switches by position alone: the chosen list goes to the shared on-screen spot and the other to
/// 5,5 screen fractions, far enough from the origin that the 400-unit test in the paging handlers
/// skips it. Page indices are kept, so each list reopens on the page it was left on.
/// </summary>
void BikeTab(){
		HideDialog();
		bikeScrollable.positionFromTopLeft(0.325f,3.0f/36);
		
		utilScrollable.positionFromTopLeft(5,5);

}
void UtilitiesTab(){
		
		HideDialog();
		
		bikeScrollable.positionFromTopLeft(5,5);
		utilScrollable.positionFromTopLeft(0.325f,3.0f/36);

}
	
	
	
	 /// <summary>
	 /// Order matters: the run is reset, the store hidden (which saves prefs and closes the
	 /// dialog), the HUD shown, and only then the run started.
	 /// </summary>
	 void playButton_OnTouchUp (object sender) {
		Debug.Log("eventttttt");
		sp.Reset();
		
		Hide();
		HUD.instance.Show();
		sp.StartRun();
		
	}
	
	/// <summary>
	/// Hiding saves prefs before the main menu is shown.
	/// </summary>
	public void backButton_OnTouchUp (object sender) {
		Hide();
		MainMenu.instance.Show();
	
	}
	
	/// <summary>
	/// Counts down with Time.deltaTime, so it expects one call per frame. Swipes are read only once
	/// the cooldown has run out and while the store layout lies within 400 units of the origin
	/// (160000 is 400 squared); Hide's offset fails that test.
	/// </summary>
	public void StoreUpdate () {
		if (lastScrolledCounter > 0) {
			lastScrolledCounter -= Time.deltaTime;
		}
		else {
			if (Vector3.SqrMagnitude (this.uiStoreLayout.position - Vector3.zero) < 160000) {
				// Version for mobile devices
				
				if(Input.touchCount>0){
					Touch[] touches = Input.touches;
					foreach (Touch touch in touches)
					{
						if(touch.phase == TouchPhase.Moved)
						{
							// The touch delta is converted from device pixels to MyScreen units so
							// the 20-unit threshold is the same at any resolution: a 30-pixel move
							// on a 1600-wide screen with MyScreen.width 800 becomes 15 and is
							// ignored.
							Vector2 deltaPos = new Vector2 (touch.deltaPosition.x * ((float)MyScreen.width / Screen.width), touch.deltaPosition.y * ((float)MyScreen.height / Screen.height));
							
							// A finger moving right (positive x) goes back a page through the
							// left-arrow handler; the loop stops at the first touch that pages.
							if (deltaPos.x > 20.0f) {
								//swiping left
								leftButton_OnTouchUp(this);
								break;
							} else if (deltaPos.x < -20.0f) {
								//swiping right
								rightButton_OnTouchUp(this);
						
								break;
							}
						}
					}
				}
			}
		}
	}
	

	
	/// <summary>
	/// Pages whichever list is within 400 units of the origin, testing the bike list first. The
	/// cooldown is set even when neither list moved.
	/// </summary>
	void leftButton_OnTouchUp (object sender) {
		if (this.bikeScrollable.position.sqrMagnitude < 160000) {
			
			bikeScrollTo (-1.0f);

		} 
		else if (this.utilScrollable.position.sqrMagnitude < 160000) {
				
			utilScrollTo (-1.0f);
			
		}
		lastScrolledCounter = SCROLL_RESET_COUNTER;
	}
	
	/// <summary>
	/// Mirror of the left handler, moving one page forward.
	/// </summary>
	void rightButton_OnTouchUp (object sender) {
	if (this.bikeScrollable.position.sqrMagnitude < 160000) {
			
			bikeScrollTo (1.0f);

		} 
		else if (this.utilScrollable.position.sqrMagnitude < 160000) {

			utilScrollTo (1.0f);
			
		}
		lastScrolledCounter = SCROLL_RESET_COUNTER;
	}
	
		/// <summary>
		/// Steps the page and undoes the step when it leaves the range 0 to TOTAL_BIKE_PAGES minus
		/// 0.9 = 2.1, which allows pages 0, 1 and 2. The scroll offset is minus page times 400, so
		/// page 2 scrolls to -800.
		/// </summary>
		public void bikeScrollTo (float direction) {
		bikeScrollPage += direction;
		if (bikeScrollPage < 0 || bikeScrollPage > TOTAL_BIKE_PAGES - 0.9f) {
			bikeScrollPage -= direction;
			return;
		}
		this.bikeScrollable.scrollTo ((int) (-bikeScrollPage * 400.0f), true);
		
	}
	
	
	/// <summary>
	/// Same as bikeScrollTo with an upper bound of 5 minus 0.9 = 4.1, so pages 0 to 4 are allowed
	/// and page 4 scrolls to -1600.
	/// </summary>
	public void utilScrollTo (float direction) {
		
		utilScrollPage += direction;
		if (utilScrollPage < 0 || utilScrollPage > TOTAL_UTIL_PAGES-0.9f) {
			utilScrollPage -= direction;
			return;
		}

		this.utilScrollable.scrollTo ((int)( -utilScrollPage * 400.0f), true);
		
		
	}
	
	/// <summary>
	/// Every hide saves prefs and closes the dialog; the large offset moves the layout off-screen
	/// and also stops StoreUpdate from reading swipes.
	/// </summary>
	public void Hide () {
		HideDialog();
		IsScreenHidden=true;
		GameConst.pref.savePrefs();
		uiStoreLayout.positionFromTopLeft(0,20);
		uiStoreLayout.refreshPosition();
	}
	
	/// <summary>
	/// Puts the layout back at the origin and reloads the balance text from prefs, since the
	/// balance may have changed while the store was hidden; re-anchoring from the top right keeps
	/// the number right-aligned as its length changes.
	/// </summary>
	public void Show () {
		HideDialog();
		IsScreenHidden=false;
		uiStoreLayout.positionFromTopLeft(0,0);
		uiStoreLayout.refreshPosition();
		balanceCoins.text=GameConst.pref.BalanceCoins.ToString();
		
		
		balanceCoins.positionFromTopRight(0.145f,0.104166664f);
		balanceCoins.refreshPosition();
		balanceCoins.refreshAnchorInformation();
	}
}
