/*
 * Declares the input enumerations: game actions, controller buttons, control device kinds and
 * button label styles. Nothing here ties them together.
 */
namespace _8_BIT_Zombie_Sim
{
	/// <summary>
	/// Values follow declaration order starting at accept as 0, so inserting an action renumbers
	/// every later one.
	/// </summary>
	public enum GameAction {  accept, back, pause, unpause, switchScores, changePad, menuUp, menuDown, menuLeft, menuRight, faceLeft, FaceRight, shoot, throwGrenade, inventory, melee, useItem, interact, cycleWeaponUp, cycleWeaponDown, cycleItemUp, cycleItemDown, cycleGrenadeUp, CycleGrenadeDown, buyAndUse, buyAndEquip, sellAll, drop, dropAll, skip, takeAll, pass, debug, moveUp, moveDown, moveLeft, moveRight, cancelOrder, twitter, facebook, website }
	public enum Buttons { A, B, X, Y, Start, Back, LB, RB, RightTrigger, LeftTrigger, DpadLeft, DpadRight, DpadUp, DpadDown, LeftClick, RightClick }
	public enum ContolType { thirdParty, xbox, keyboard }
	public enum ButtonType { numbered, psx, ps3, xbox }
}
