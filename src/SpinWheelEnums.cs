/*
 * Declares the program's shared enumerations for input states, menus, ships, weapons, upgrades and
 * tutorial steps. It holds no logic, only named integer values. Most enums number their members
 * implicitly from 0 in declaration order. eShipID is the exception: it sets explicit values to
 * split its members into separate numeric blocks.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum ConstraintAxis
{
    /// <summary>
    /// X, Y and Z take 0, 1 and 2, the same order as the component indices of Unity's Vector3
    /// indexer.
    /// </summary>
    X,
    Y,
    Z
}

[System.Serializable]
public enum ControlState 
{ 
    /// <summary>
    /// Members number 0 to 6 in declaration order, so WaitingForFirstTouch is also the default
    /// value of an unassigned field of this type.
    /// </summary>
    WaitingForFirstTouch, 
    WaitingForSecondTouch, 
    MovingCharacter, 
    WaitingForMovement, 
    ZoomingCamera, 
    RotatingCamera, 
    WaitingForNoFingers 
}

[System.Serializable]
public enum eAction
{
    dismiss,
    purchaseShip,
    rushDelivery,
    repairShip,
    rushRepairs,
    deComShip,
    reassignMCV,
    redeployMCV,
    returnToMain,
    GoToCPs,
    upgradeShip
}

[System.Serializable]
public enum eAffiliation
{
    USF,
    NAN,
    NPC
}

[System.Serializable]
public enum eAudioSource
{
    music,
    sofx,
    voice
}

[System.Serializable]
public enum eCharacter
{
    Heyerdahl,
    Samakab,
    Petrovich,
    Saldana,
    Johnson
}

[System.Serializable]
public enum eCurCamera
{
    fixedCam,
    followCam,
    bridgeCam
}

[System.Serializable]
public enum eCurrentCanvas
{
    Canvas_FE,
    Canvas_SingleMission,
    Canvas_Options,
    Canvas_ConfigureCampaign,
    Canvas_CampaignScreen,
    Canvas_CampaignUSF,
    Canvas_CampaignNAN,
    Canvas_PurchaseCPs_USF,
    Canvas_Upgrades,
    Canvas_Popup,
    Canvas_CampaignMission,
    Canvas_CampaignInfo,
    Canvas_Credits
}

[System.Serializable]
public enum eDifficulty
{
    easy,
    medium,
    hard,
    impossible
}

[System.Serializable]
public enum eDockScreen
{
    requisition,
    inspect,
    delivery,
    decom,
    upgrade
}

[System.Serializable]
public enum eExplosion
{
    small,
    big
}

[System.Serializable]
public enum eFunc
{
    Dismiss,
    Purchase,
    RemoveUpgrades,
    GoToSpaceDock,
    GoToCPs,
    AddCPs,
    RestartUSFCampaign,
    RestartNANCampaign
}

[System.Serializable]
public enum eGameMode
{
    fe,
    inGame,
    spacedock
}

[System.Serializable]
public enum eMissileType
{
    titan,
    EMP
}

[System.Serializable]
public enum eOutcome
{
	/// <summary>
	/// none is 0, which is the default value of a field of this type that was never set. The same
	/// holds for the none members of the other enums here.
	/// </summary>
	none,
	victory,
	defeat,
	indeterminate
}

[System.Serializable]
public enum eProjectileType 
{ 
    none, 
    plasma, 
    plasmaAP, 
    plasmaHEAS, 
    plasmaSP, 
    missileTitan, 
    missileEMP, 
    selfDestruct, 
    impact 
}

[System.Serializable]
public enum eReturnCode
{
    none,
    spaceDock,
    skirmish,
    campaign
}

[System.Serializable]
public enum eShipID
{
    /// <summary>
    /// USF ships count up from none = 0. ddColinPowell is 1, ddGeneva is 10, each later class takes
    /// the next block of ten, and uSupply5 ends at 66. Unity stores serialized enum fields by their
    /// number, so inserting or reordering members here changes the name that already saved values
    /// map to.
    /// </summary>
    none,
    ddColinPowell,
    ddAlamo,
    ddSunTzu,
    ddMoscow,
    ddCairo,
    ddSeoul,
    ddWinstonChurchill,
    ddGuam,
    ddMadagascar,
    ddGeneva,
    ssgStealth0,
    ssgStealth1,
    ssgStealth2,
    ssgStealth3,
    ssgStealth4,
    ssgStealth5,
    ssgStealth6,
    ssgStealth7,
    ssgStealth8,
    ssgStealth9,
    clLCruiser0,
    clLCruiser1,
    clLCruiser2,
    clLCruiser3,
    clLCruiser4,
    clLCruiser5,
    clLCruiser6,
    clLCruiser7,
    clLCruiser8,
    clLCruiser9,
    lcsLittoral0,
    lcsLittoral1,
    lcsLittoral2,
    lcsLittoral3,
    lcsLittoral4,
    lcsLittoral5,
    lcsLittoral6,
    lcsLittoral7,
    lcsLittoral8,
    lcsLittoral9,
    cgnCruiser0,
    cgnCruiser1,
    cgnCruiser2,
    cgnCruiser3,
    cgnCruiser4,
    cgnCruiser5,
    cgnCruiser6,
    cgnCruiser7,
    cgnCruiser8,
    cgnCruiser9,
    cvnCarrier0,
    cvnCarrier1,
    cvnCarrier2,
    cvnCarrier3,
    cvnCarrier4,
    cvnCarrier5,
    cvnCarrier6,
    cvnCarrier7,
    cvnCarrier8,
    cvnCarrier9,
    uSupply0,
    uSupply1,
    uSupply2,
    uSupply3,
    uSupply4,
    uSupply5,
	
    //  NAN ships
    ffAthena = 201,
    /// <summary>
    /// Implicit values resume from 201. ffCeres is 210, the frigate, cruiser, attack carrier,
    /// battleship and carrier blocks follow in tens, hSupply0 is 261 and tTanker5 is 272.
    /// </summary>
    ffAres,
    ffApollo,
    ffAdonais,
    ffHermes,
    ffArtemis,
    ffHephaestus,
    ffHercules,
    ffLeonidas,
    ffCeres,
    fsStealthFrigate0,
    fsStealthFrigate1,
    fsStealthFrigate2,
    fsStealthFrigate3,
    fsStealthFrigate4,
    fsStealthFrigate5,
    fsStealthFrigate6,
    fsStealthFrigate7,
    fsStealthFrigate8,
    fsStealthFrigate9,
    caTaoCruiser0,
    caTaoCruiser1,
    caTaoCruiser2,
    caTaoCruiser3,
    caTaoCruiser4,
    caTaoCruiser5,
    caTaoCruiser6,
    caTaoCruiser7,
    caTaoCruiser8,
    caTaoCruiser9,
    cvanAttackCarrier0,
    cvanAttackCarrier1,
    cvanAttackCarrier2,
    cvanAttackCarrier3,
    cvanAttackCarrier4,
    cvanAttackCarrier5,
    cvanAttackCarrier6,
    cvanAttackCarrier7,
    cvanAttackCarrier8,
    cvanAttackCarrier9,
    bbBattleship0,
    bbBattleship1,
    bbBattleship2,
    bbBattleship3,
    bbBattleship4,
    bbBattleship5,
    bbBattleship6,
    bbBattleship7,
    bbBattleship8,
    bbBattleship9,
    cvCarrier0,
    cvCarrier1,
    cvCarrier2,
    cvCarrier3,
    cvCarrier4,
    cvCarrier5,
    cvCarrier6,
    cvCarrier7,
    cvCarrier8,
    cvCarrier9,
    hSupply0,
    hSupply1,
    hSupply2,
    hSupply3,
    hSupply4,
    hSupply5,
    tTanker0,
    tTanker1,
    tTanker2,
    tTanker3,
    tTanker4,
    /// <summary>
    /// The explicit 400 that follows puts the last member well clear of both blocks, leaving values
    /// 273 to 399 unused.
    /// </summary>
    tTanker5,
    //  enemy ship
    sigmaSeven = 400
}

[System.Serializable]
public enum eShipType 
{ 
    /// <summary>
    /// Implicit values run through all groups in order. none is 0, udestro is 1, ofrigate is 7,
    /// usupply is 13 and sigmaSeven is 17.
    /// </summary>
    none,              
    //  USF ship types 
    udestro, 
    ustealth, 
    ulightCruiser, 
    ulittoral, 
    ucruiser, 
    ucarrier,
    //  NAN ship types 
    ofrigate, 
    ostealth, 
    tcruiser, 
    sltcarrier, 
    sbattleship, 
    hcarrier,
    //  support ships 
    usupply, 
    hsupply, 
    utanker, 
    ttanker,
    //  NPC ship type 
    sigmaSeven
}

[System.Serializable]
public enum eSizeSlip
{
    DD,
    SSN,
    LCS,
    CA,
    CV
}

[System.Serializable]
public enum eStatus
{
	none,
	destroyed,
	withdrew,
	selfDestruct
}
	
[System.Serializable]
public enum eThrust
{
   rev,
   fwd,
   stop
}

[System.Serializable]
public enum eTurnMethod
{
    alternateSide,
    alternateUnit,
    simultaneous
}
	
[System.Serializable]
public enum eTutorialProgress
{
	/// <summary>
	/// Steps number from intro = 0 to finish = 24. Any code comparing steps by number depends on
	/// this declaration order.
	/// </summary>
	intro,
	introSkirmish,
	chooseSide,
	campaignUSF, 
	campaignCPs,
	manageForces,
	missionSetup,
	upgrades,
	introSpaceDock, 
	requisition,
	delivery,
	inspect,
	upgradeSD,
	decommission,
	skirmishSetup1, 
	skirmishSetup2, 
	skirmishSetup3, 
	skirmishUpgrades,
	combatIntro,
	move1,
	move2,
	fire1,
	fire2,
	fire3,
	finish
}

[System.Serializable]
public enum eTutorialScreen
{
	none,
	intro,
	chooseSide,
	campaignUSF,
	campaignUSF2,
	fleetForces,
	move1,
	fire1,
	finish	
}

[System.Serializable]
public enum eTypePlanet
{
    Mercury,
    Venus,
    Earth,
    Moon,
    Mars,
    Jupiter,
    Saturn,
    Uranus,
    Neptune,
    Pluto
}

[System.Serializable]
public enum eTypePlayer
{
    CPU,
    human1,
    human2
}

[System.Serializable]
public enum eUpgrade
{
    /// <summary>
    /// There is no none member here, so plasmaAPPresent is 0 and also the default value. The 14
    /// members run from 0 to 13.
    /// </summary>
    plasmaAPPresent,
    plasmaHEASPresent,
    plasmaSPPresent,
    missilesPresent,
    radarRangePresent,
    antiMissiles,
    ArmorPresent,
    ablativeArmorPresent,
    coreUpgradePresent,
    shieldsPresent,
    stealthPresent,
    EMPPresent,
    emergencyRepairsPresent,
    upgradedDronePresent
}

[System.Serializable]
public enum eDrone
{
    aegis,
    protector,
    alquam
}

[System.Serializable]
public enum nanShips
{
    none,
    /// <summary>
    /// These names match eShipType's NAN members, but the numbers differ. nanShips.ofrigate is 1
    /// while eShipType.ofrigate is 7, so converting between the two through int does not keep the
    /// name.
    /// </summary>
    ofrigate,
    ostealth, 
    tcruiser, 
    sltcarrier, 
    sbattleship, 
    hcarrier
}

[System.Serializable]
public enum speedSetting
{
    /// <summary>
    /// The nine settings run 0 to 8 in declaration order, with stop at 3 and flank at 8. Reordering
    /// them changes the number each name maps to.
    /// </summary>
    bfull,
    btwothirds,
    bonethird,
    stop,
    aonethird,
    atwothirds,
    stnd,
    full,
    flank
}

[System.Serializable]
public enum usfShips
{
    none,
    /// <summary>
    /// Unlike nanShips, these numbers do line up with eShipType's USF members. destro is 1 like
    /// udestro, and carrier is 6 like ucarrier.
    /// </summary>
    destro,
    stealth,
    lightCruiser, 
    littoral, 
    cruiser, 
    carrier
}

[System.Serializable]
public enum weaponSettingDD 
{ 
    /// <summary>
    /// none is 0 and selfDestruct is 12. This enum's plasma variants take 1 to 4, the same values
    /// they have in eProjectileType.
    /// </summary>
    none, 
    plasma, 
    plasmaAP, 
    plasmaHEAS, 
    plasmaSP,       
    missiles, 
    empMissiles,
    shields, 
    stealth, 
    repairPacks, 
    droneLaunch,
    retreat,
    selfDestruct 
}
