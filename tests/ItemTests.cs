/*
 * Tests the four item buttons of endless mode, hammer, rotate, refresh and undo, whose counts
 * start at 5, 10, 10 and 15, along with the shop and store purchases. The show output's second
 * line holds the item counts and its third the six slots. Masks reads the six hammer bands as 0s
 * and 1s. Moves drops single cubes through slot 0 and records board, slots and score label after
 * each, so later undos can be compared with earlier states.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Purchasing;
using Xunit;

public class ItemTests : PlayerTest
{
	static string Items()
	{
		return Player.Show().Split('\n')[1];
	}

	static string Slots()
	{
		return Player.Show().Split('\n')[2];
	}

	static string Masks()
	{
		string masks = "";
		foreach (UnityEngine.GameObject mask in Game.hammerButtonMask)
			masks += mask.activeSelf ? "1" : "0";
		return masks;
	}

	// One-cube pieces dropped on the cells, each move recorded as board and slots.
	List<string> Moves(params int[] cells)
	{
		List<string> states = new List<string>();
		foreach (int cell in cells)
		{
			Game.StageBLockMake(0, 0);
			// Each move waits half a second before its state is recorded.
			Run("drag 0 " + cell, "wait 0.5");
			states.Add(State());
		}
		return states;
	}

	static string State()
	{
		// Board rows, slot line and score label are joined into one string so whole states compare
		// at once.
		return string.Join("\n", Board()) + Slots() + Game.scoreLabel[0].text;
	}

	[Fact]
	public void HammerMarksBandsWithCubesAndClearsOne()
	{
		StartEndless();
		Fill(66, 99);
		Run("tap GameManager.ItemButtonClick 0");
		Assert.Equal(6, UI.openWindow);
		// Cube 66 (row 6, column 6) lights bands 0, 1, 4 and 5, and cube 99 lights bands 0 and 5,
		// giving 110011.
		Assert.Equal("110011", Masks());
		// Band 1 clears rows 3 to 6, so 66 goes while 99 stays; the hammer count drops from 5 to 4
		// and is stored in obscured prefs.
		Run("tap GameManager.Hammer 1", "wait 1");
		Assert.Equal("..........", Board()[6]);
		Assert.Equal(".........#", Board()[9]);
		Assert.Equal("items 4 10 10 15", Items());
		Assert.Equal(4, ObscuredPrefs.GetInt("ITEM_COUNT_0", 0));
	}

	[Fact]
	public void HammerBandsAreFourLinesSharingTheirEdges()
	{
		StartEndless();
		for (int cell = 0; cell < 100; cell++)
		{
			int row = cell / 10, column = cell % 10;
			// Expected bands for a lone cube; rows and columns 3 and 6 each lie in two bands.
			string expected = (row >= 6 ? "1" : "0") + (row >= 3 && row <= 6 ? "1" : "0") + (row <= 3 ? "1" : "0")
				+ (column <= 3 ? "1" : "0") + (column >= 3 && column <= 6 ? "1" : "0") + (column >= 6 ? "1" : "0");
			Game._gridControl[cell].cubeOn = true;
			// Masks are recomputed after each cube is set directly.
			Game.HammerReview(true);
			Assert.Equal(expected, Masks());
			Game._gridControl[cell].cubeOn = false;
		}
		for (int band = 0; band < 6; band++)
		{
			for (int cell = 0; cell < 100; cell++)
			{
				if (!Game._gridControl[cell].cubeOn)
					Fill(cell);
			}
			Run("tap GameManager.Hammer " + band, "wait 1");
			for (int cell = 0; cell < 100; cell++)
			{
				// The band's first line is 6, 3 or 0 for row bands 0 to 2 and 0, 3 or 6 for column
				// bands 3 to 5; for example band 4 clears columns 3 to 6.
				int line = band < 3 ? cell / 10 : cell % 10, first = band < 3 ? 6 - 3 * band : 3 * (band - 3);
				Assert.Equal(line < first || line > first + 3, Game._gridControl[cell].cubeOn);
			}
		}
	}

	[Fact]
	public void RotateTurnsThePieceAndChargesOncePerOpening()
	{
		StartEndless();
		Game.StageBLockMake(1, 3);
		Run("tap GameManager.ItemButtonClick 1");
		Assert.Equal(7, UI.openWindow);
		// Shape 3 cycles 4, 5, 6, 3 within its family.
		int[] turns = { 4, 5, 6, 3, 4 };
		foreach (int turn in turns)
		{
			Run("tap GameManager.BlockRotate 1");
			Assert.Equal(turn, Game.moveBlockNum[1]);
		}
		// Five turns in one opening cost a single rotate item, 10 to 9.
		Assert.Equal("items 5 9 10 15", Items());
		Game.StageBLockMake(2, 1);
		// Reopening charges again (9 to 8); shape 1, turned and dropped at 55, fills cells 45 and
		// 55.
		Run("tap GameManager.ItemButtonClick 1", "tap GameManager.BlockRotate 2", "drag 2 55", "wait 1");
		Assert.Equal("items 5 8 10 15", Items());
		Assert.Equal(".....#....", Board()[4]);
		Assert.Equal(".....#....", Board()[5]);
	}

	[Fact]
	public void RotationStaysWithinTheShapeFamily()
	{
		StartEndless();
		int[][] families = {
			new[] { 0 }, new[] { 1, 2 }, new[] { 3, 4, 5, 6 }, new[] { 7, 8 }, new[] { 9 }, new[] { 10, 11 }, new[] { 12, 13 },
			new[] { 14, 15 }, new[] { 16, 17, 18, 19 }, new[] { 20, 21, 22, 23 }, new[] { 24, 25 }, new[] { 26, 27 }, new[] { 28 } };
		foreach (int[] family in families)
		{
			for (int i = 0; i < family.Length; i++)
			{
				Game.StageBLockMake(0, family[i]);
				Game.BlockRotate(0);
				// Rotation moves to the next shape of the family and wraps to its first, so
				// one-member families stay put; the piece object's name follows the shape number.
				Assert.Equal(family[(i + 1) % family.Length], Game.moveBlockNum[0]);
				Assert.Equal(family[(i + 1) % family.Length].ToString(), Game.joystickMoveBox[0].name);
			}
		}
	}

	[Fact]
	public void RefreshGivesThreeNewPieces()
	{
		StartEndless();
		for (int k = 0; k < 3; k++)
			Game.StageBLockMake(k, 28);
		Run("tap GameManager.ItemButtonClick 2");
		// Refresh spends one item, 10 to 9, and the slots line must differ from three 28s.
		Assert.NotEqual("slots 28 28 28 - - -", Slots());
		Assert.Equal("items 5 10 9 15", Items());
	}

	[Fact]
	public void UndoGoesBackUpToFourMoves()
	{
		StartEndless();
		// With no move made yet, undo only warns and costs nothing.
		Run("tap GameManager.ItemButtonClick 3");
		Assert.Contains("Sound: warning", Printed());
		Assert.Equal("items 5 10 10 15", Items());
		List<string> states = Moves(0, 1, 2, 3, 4, 5);
		for (int undo = 1; undo <= 4; undo++)
		{
			Run("tap GameManager.ItemButtonClick 3");
			// After undo n the state equals the one recorded after move 6 - n, and each undo costs
			// one, 15 to 11.
			Assert.Equal(states[5 - undo], State());
		}
		Assert.Equal("items 5 10 10 11", Items());
		// A fifth undo finds no older turn, leaves the state as it is and charges nothing.
		Run("tap GameManager.ItemButtonClick 3");
		Assert.Equal(states[1], State());
		Assert.Equal("items 5 10 10 11", Items());
		Moves(9);
		// After one more move, undo returns to the state before it, which is again states[1].
		Run("tap GameManager.ItemButtonClick 3");
		Assert.Equal(states[1], State());
	}

	[Fact]
	public void UndoKeepsRefreshedAndRotatedPieces()
	{
		StartEndless();
		Moves(0);
		string board = string.Join("\n", Board());
		Moves(1);
		Game.StageBLockMake(1, 3);
		Game.StageBLockMake(2, 3);
		Run("tap GameManager.ItemButtonClick 2", "tap GameManager.ItemButtonClick 1", "tap GameManager.BlockRotate 0");
		string slots = Slots();
		Run("tap GameManager.ItemButtonClick 3");
		// Undo restores the board from before the second move but keeps the refreshed and rotated
		// slots.
		Assert.Equal(slots, Slots());
		Assert.Equal(board, string.Join("\n", Board()));
	}

	[Fact]
	public void EmptyItemOpensTheShopWithStorePrices()
	{
		StartEndless();
		for (int item = 0; item < 4; item++)
		{
			ObscuredPrefs.SetInt("ITEM_COUNT_" + item, 0);
			// With a count of zero, each item button opens shop window 8 instead, with neither
			// warning nor refresh sound.
			Run("tap GameManager.ItemButtonClick " + item);
			Assert.Equal(8, UI.openWindow);
			UI.shopBackButton.onClick.Invoke();
		}
		Assert.DoesNotContain("Sound: warning", Printed());
		Assert.DoesNotContain("Sound: refresh", Printed());
		for (int i = 0; i < 8; i++)
			Assert.Equal(i % 2 == 0 ? "$0.99" : "$4.99", Player.Find<InAppPurchaser>().price[i].text);
	}

	[Fact]
	public void UnpaidPurchaseAddsNothing()
	{
		StartEndless();
		// Purchases fail unless StandardPurchasingModule.answerPaid is set, and restore reports
		// that it is not supported.
		Run("tap GameManager.ItemButtonClick 0", "tap InAppPurchaser.BuyProductID tencube_iap_01", "tap InAppPurchaser.RestorePurchase");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'tencube_iap_01'", Printed());
		Assert.Contains("RestorePurchases FAIL. Not supported", Printed());
		Assert.DoesNotContain("payment", Printed());
		Assert.Equal("items 5 10 10 15", Items());
	}

	[Fact]
	public void PaidPurchaseAddsTheProductsItems()
	{
		StartEndless();
		StandardPurchasingModule.answerPaid = true;
		int[] added = { 5, 30, 10, 60, 10, 60, 20, 120 };
		int[] counts = { 5, 10, 10, 15 };
		for (int i = 0; i < 8; i++)
		{
			Run("tap UIManager.shopButton", "tap InAppPurchaser.BuyProductID tencube_iap_0" + (i + 1));
			// Products pair up per item: 01-02 hammer, 03-04 rotate, 05-06 refresh, 07-08 undo,
			// each adding its listed amount, and the shop window closes after each buy.
			counts[i / 2] += added[i];
			Assert.Equal("items " + string.Join(" ", counts), Items());
			Assert.False(Game.shopWindowMask.activeSelf);
		}
		Assert.Contains("Flurry: payment {productName=revert_120", Printed());
		Assert.Contains("AppsFlyer: purchase {name=hammer_5", Printed());
	}

	[Fact]
	public void ItemCountsAreKeptAcrossLaunches()
	{
		StartEndless();
		Moves(0, 1);
		// Hammer, refresh, undo and rotate each cost one, and the new counts survive a fresh
		// StartEndless on the same prefs.
		Run("tap GameManager.Hammer 2", "wait 1", "tap GameManager.ItemButtonClick 2", "tap GameManager.ItemButtonClick 3",
			"tap GameManager.ItemButtonClick 1", "tap GameManager.BlockRotate 0");
		Assert.Equal("items 4 9 9 14", Items());
		StartEndless();
		Assert.Equal("items 4 9 9 14", Items());
	}
}
