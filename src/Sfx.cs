/*
 * Maps string keys to the audio clips assigned in the Inspector, so other scripts can fetch a clip
 * by name through the static getSound without a reference to this component. Start clears and
 * refills one static table shared by every instance, so the table reflects the most recent Start
 * and is empty before the first. Keys mostly match field names, but a few differ, and callers must
 * use the key rather than the field name.
 */
using UnityEngine;
using System.Collections;

public class Sfx : MonoBehaviour
{
    /// <summary>
    /// Fields are grouped under Inspector headers by level; a clip must also be added to the table
    /// in Start, or getSound returns null for its name.
    /// </summary>
    [Header("CommonSfx")]
    public AudioClip grabItSound;
    public AudioClip ding;
    public AudioClip doorOpen;
    public AudioClip dragUIClick, dragUIBackNormal;

    [Header("Level4")]
    public AudioClip rollingMachineTurnOn;
    public AudioClip metalDrag;
    public AudioClip buttonPush3;
    public AudioClip windMillTurnOn;
    public AudioClip rollerSound2;
    public AudioClip correctSound5;
    public AudioClip coinInsert, cardInsert;
    public AudioClip radioMachineTurnOn;
    public AudioClip unscrew;
    public AudioClip fluorescentLight;
    public AudioClip sphereButtomOpen;
    public AudioClip rustedDoor3, rustedDoor4, rustedDoor5, rustedDoor6, rustedDoor7, rustedDoor8;
    public AudioClip bigBallRolling;
    public AudioClip fireStartUp, congratulations;

    [Header("Level1")]
    public AudioClip woodRoller;
    public AudioClip pocketOpen, pocketClose, starBoxOpen, starBoxOpen2, metalImpact2;
    public AudioClip stoneSlide3, stoneSlide4, stoneImpact3;
    public AudioClip cuckooClockStart, magicTableOpen, takePoker, putPoker;
    public AudioClip coinDown, coinUp, slotMachineHandleDown, slotMachineHandleUp;
    public AudioClip correctSound4;
    public AudioClip gearUp4;
    public AudioClip bellRing;

    [Header("Level3")]
    public AudioClip buttonPress, drawerOpen_One;
    public AudioClip cupPutDown;
    public AudioClip woodSlideOpen, bigDoorOpen2;
    public AudioClip correctSound, correctSound2, correctSound3;
    public AudioClip placeSomething, metalChain, metalDoorOpen2, metalDrawer_quater;
    public AudioClip rustedDoor1, rustedDoor2;
    public AudioClip lockerSpin;
    public AudioClip woodSlide3, woodImpact;
    public AudioClip putMetal2, takeMetal2;
    public AudioClip gearUp3;
    public AudioClip buttonPush2, buttonUp2;
    public AudioClip fanWhoosh;
    public AudioClip glassImpact;
    public AudioClip woodSpin2, woodHit, metalImapct;

    [Header("Level0")]
    public AudioClip woodGrind;
    public AudioClip whoosh_short;
    public AudioClip topRollerSolved;
    public AudioClip topRollerSound;
    public AudioClip keyInsert, keyOpen, smallDoorOpen, smallPlateOpen;
    public AudioClip bigDoorOpen;
    public AudioClip tense;

    [Header("Level2")]
    public AudioClip stoneImpact, stoneImpact2;
    public AudioClip evilLaugh;
    public AudioClip takeStone, putStone, gearUp, gearUp2, metalImpact;
    public AudioClip balanceSlide;
    public AudioClip takeBalanceWeight;
    public AudioClip putBalanceWeight;
    public AudioClip balanceSlide_backward;
    public AudioClip metalDoorOpen;
    public AudioClip metalDoorClose;
    public AudioClip metalStickUp;
    public AudioClip metalDiscTurn;
    public AudioClip buttonPush, buttonUp;
    public AudioClip metalDoorSlide, putMetal, metalSlide, metalSpin;
    public AudioClip stoneSlide, stoneSlide2;
    public AudioClip woodSlide, woodSlide2, woodSpin;
    public AudioClip woodDoorSlideUp;
    public AudioClip clothImpact;
    public AudioClip drawerOpen_half;
    public AudioClip woodSpinCover;
    public AudioClip plasticDrawer;
    public AudioClip muddyImpact;

    /// <summary>
    /// The table is static, so getSound works from any script; the Hashtable indexer returns null
    /// for an absent key instead of throwing, and the cast in getSound then yields null.
    /// </summary>
    static Hashtable clips = new Hashtable();

    // Use this for initialization
    void Start()
    {
	// Clearing first matters because Hashtable.Add throws ArgumentException for a key already
	// present; without it, a second Start, from a reloaded scene or another instance, would fail
	// on the first Add.
	clips.Clear ();
	// Each entry holds whatever its field holds, so a clip left unset in the Inspector comes back
	// unset from getSound.
	clips.Add("grabItSound", grabItSound);
	clips.Add("ding", ding);
	// The key is all lowercase, "dooropen", while the field is doorOpen; lookups are
	// case-sensitive, so "doorOpen" finds nothing.
	clips.Add("dooropen", doorOpen);
	clips.Add("dragUIClick", dragUIClick);
	clips.Add("dragUIBackNormal", dragUIBackNormal);

	// Keys below are added group by group in the same order as the headers above: Level4, Level1,
	// Level3, Level0, then Level2.
	clips.Add("rollingMachineTurnOn", rollingMachineTurnOn);
	clips.Add("metalDrag", metalDrag);
	clips.Add("buttonPush3", buttonPush3);
	clips.Add("windMillTurnOn", windMillTurnOn);
	clips.Add("rollerSound2", rollerSound2);
	clips.Add("correctSound5", correctSound5);
	clips.Add("coinInsert", coinInsert);
	clips.Add("cardInsert", cardInsert);
	clips.Add("radioMachineTurnOn", radioMachineTurnOn);
	clips.Add("unscrew", unscrew);
	clips.Add("fluorescentLight", fluorescentLight);
	clips.Add("sphereButtomOpen", sphereButtomOpen);
	clips.Add("rustedDoor3", rustedDoor3);
	clips.Add("rustedDoor4", rustedDoor4);
	clips.Add("rustedDoor5", rustedDoor5);
	clips.Add("rustedDoor6", rustedDoor6);
	clips.Add("rustedDoor7", rustedDoor7);
	clips.Add("rustedDoor8", rustedDoor8);
	clips.Add("bigBallRolling", bigBallRolling);
	clips.Add("fireStartUp", fireStartUp);
	clips.Add("congratulations", congratulations);


	// In the Level1 group, stoneSlide3 and stoneSlide4 are separate from stoneSlide and
	// stoneSlide2, which are added later in the Level2 group.
	clips.Add("woodRoller", woodRoller);
	clips.Add("pocketOpen", pocketOpen);
	clips.Add("pocketClose", pocketClose);
	clips.Add("starBoxOpen", starBoxOpen);
	clips.Add("starBoxOpen2", starBoxOpen2);
	clips.Add("metalImpact2", metalImpact2);
	clips.Add("stoneSlide3", stoneSlide3);
	clips.Add("stoneSlide4", stoneSlide4);
	clips.Add("stoneImpact3", stoneImpact3);
	clips.Add("cuckooClockStart", cuckooClockStart);
	clips.Add("magicTableOpen", magicTableOpen);
	clips.Add("takePoker", takePoker);
	clips.Add("putPoker", putPoker);
	clips.Add("coinDown", coinDown);
	clips.Add("coinUp", coinUp);
	clips.Add("slotMachineHandleDown", slotMachineHandleDown);
	clips.Add("slotMachineHandleUp", slotMachineHandleUp);
	clips.Add("correctSound4", correctSound4);
	clips.Add("gearUp4", gearUp4);
	clips.Add("bellRing", bellRing);


	// In the Level3 group, correctSound through correctSound3 are added under their own keys
	// alongside correctSound4 and correctSound5 from earlier groups.
	clips.Add("buttonPress", buttonPress);
	clips.Add("drawerOpen_One", drawerOpen_One);
	clips.Add("cupPutDown", cupPutDown);
	clips.Add("woodSlideOpen", woodSlideOpen);
	clips.Add("bigDoorOpen2", bigDoorOpen2);
	clips.Add("correctSound", correctSound);
	clips.Add("correctSound2", correctSound2);
	clips.Add("correctSound3", correctSound3);
	clips.Add("placeSomething", placeSomething);
	clips.Add("metalChain", metalChain);
	clips.Add("metalDoorOpen2", metalDoorOpen2);
	clips.Add("metalDrawer_quater", metalDrawer_quater);
	clips.Add("rustedDoor1", rustedDoor1);
	clips.Add("rustedDoor2", rustedDoor2);
	clips.Add("lockerSpin", lockerSpin);
	clips.Add("woodSlide3", woodSlide3);
	clips.Add("woodImpact", woodImpact);
	// takeMetal2 is added before putMetal2, the reverse of their field order; insertion order has
	// no effect on lookups.
	clips.Add("takeMetal2", takeMetal2);
	clips.Add("putMetal2", putMetal2);
	clips.Add("gearUp3", gearUp3);
	clips.Add("buttonPush2", buttonPush2);
	clips.Add("buttonUp2", buttonUp2);
	clips.Add("fanWhoosh", fanWhoosh);
	clips.Add("glassImpact", glassImpact);
	clips.Add("woodSpin2", woodSpin2);
	clips.Add("woodHit", woodHit);
	// This key and "metalImpact" in the Level2 group are separate entries, each tied to its own
	// field.
	clips.Add("metalImapct", metalImapct);


	clips.Add("woodGrind", woodGrind);
	clips.Add("whoosh_short", whoosh_short);
	clips.Add("topRollerSolved", topRollerSolved);
	// The key is "rollerSound", not the field name topRollerSound; it does not collide with
	// "rollerSound2" from the Level4 group.
	clips.Add("rollerSound", topRollerSound);
	clips.Add("keyInsert", keyInsert);
	clips.Add("keyOpen", keyOpen);
	clips.Add("smallPlateOpen", smallPlateOpen);
	clips.Add("smallDoorOpen", smallDoorOpen);
	clips.Add("bigDoorOpen", bigDoorOpen);
	clips.Add("tense", tense);


	// Level2 keys follow; none repeats a key added earlier, which Add requires.
	clips.Add("stoneImpact", stoneImpact);
	clips.Add("stoneImpact2", stoneImpact2);
	clips.Add("evilLaugh", evilLaugh);
	clips.Add("takeStone", takeStone);
	clips.Add("putStone", putStone);
	clips.Add("gearUp", gearUp);
	clips.Add("gearUp2", gearUp2);
	clips.Add("metalImpact", metalImpact);
	clips.Add("balanceSlide", balanceSlide);
	clips.Add("takeBalanceWeight", takeBalanceWeight);
	clips.Add("putBalanceWeight", putBalanceWeight);
	clips.Add("balanceSlide_backward", balanceSlide_backward);
	clips.Add("metalDoorOpen", metalDoorOpen);
	clips.Add("metalDoorClose", metalDoorClose);
	clips.Add("metalStickUp", metalStickUp);
	clips.Add("metalDiscTurn", metalDiscTurn);
	clips.Add("buttonPush", buttonPush);
	clips.Add("buttonUp", buttonUp);
	clips.Add("metalDoorSlide", metalDoorSlide);
	clips.Add("putMetal", putMetal);
	clips.Add("metalSlide", metalSlide);
	clips.Add("metalSpin", metalSpin);
	clips.Add("stoneSlide", stoneSlide);
	clips.Add("stoneSlide2", stoneSlide2);
	clips.Add("woodSlide", woodSlide);
	clips.Add("woodSlide2", woodSlide2);
	clips.Add("woodSpin", woodSpin);
	clips.Add("woodDoorSlideUp", woodDoorSlideUp);
	clips.Add ("clothImpact", clothImpact);
	clips.Add ("drawerOpen_half", drawerOpen_half);
	clips.Add ("woodSpinCover", woodSpinCover);
	clips.Add ("plasticDrawer", plasticDrawer);
	clips.Add ("muddyImpact", muddyImpact);
    }

    /// <summary>
    /// Returns the clip stored under name, or null when no such key was added or Start has not run
    /// yet; a null name makes the Hashtable indexer throw ArgumentNullException.
    /// </summary>
    public static AudioClip getSound(string name)
    {
	return (AudioClip)clips[name];
    }
}
