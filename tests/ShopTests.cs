// The shop (NewShop): the menu, stones (the purchase stand-in answers unpaid), the stone balance, the costume and
// memorial shops; the serial code and the purchase history screens.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// The player's start, with the texts loaded (Title's load asks SystemGlobalText for them).
	private static void Boot(Game game)
	{
		game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(() => SystemGlobalText.Instance.IsEnd());
	}

	private static void OpenShop(int shopType, int categoryId = 0)
	{
		GameStateManager.g_newShopType = shopType;
		GameStateManager.g_newShopCategoryId = categoryId;
		Game.Load("NewShop");
	}

	private static T[] All<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }

	// The front pop-up (the last one opened).
	private static PopUpScript Popup() { return All<PopUpScript>().LastOrDefault(); }

	// A tap on the front pop-up's first (OK / yes) button.
	private static void TapPopupOk()
	{
		Game.RunUntil(() => Popup() != null);
		PopUpScript popup = Popup();
		for (int i = 0; i < 5; i++) Engine.Frame();	// its in-animation
		popup.SendMessage("ButtonFunction1");
		Game.RunUntil(() => popup == null);
		for (int i = 0; i < 5; i++) Engine.Frame();	// the screen reads the answer
	}

	private static void TapMenu(string title)
	{
		Game.RunUntil(() => All<ShopMenuItem>().Length == 4);
		All<ShopMenuItem>().Single(i => i.m_shopNameLabel.text == title).SendMessage("PushShopMenu");
	}

	[Fact]
	public void TheShopTopListsTheMenuFromTheServer()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);

			Game.RunUntil(() => All<ShopMenuItem>().Length == 4);

			Assert.Equal(new[] { "ストーン購入", "衣装ショップ", "ストーン所持数", "記念ショップ" }, All<ShopMenuItem>().Select(i => i.m_shopNameLabel.text));
			Assert.Equal("お知らせ\nセール中", All<Screen_Shop_Top>().Single().LabelPR.text);
			Assert.True(All<ShopMenuItem>()[1].m_newIcon.activeSelf);
			Assert.Contains(game.Server.Posts, p => p["page"] == "shop" && p["func"] == "shop_menu_list");
		}
	}

	[Theory]
	[InlineData("HomeMenu")]
	[InlineData("")]
	public void AFailedMenuListShowsItsMessageAndGoesBack(string resume)
	{
		string data = Game.DataWith(("shop/shop_menu_list.json", "{\"STATUS\":1,\"DATA\":{\"ERROR\":1,\"ERROR_MSG\":\"メンテナンス中<br>です\",\"RESUME\":\"" + resume + "\"}}"));
		using (Game game = new Game(data))
		{
			Boot(game);
			OpenShop(0);

			Game.RunUntil(() => Popup() != null);
			Assert.Equal("メンテナンス中\nです", Popup().m_labelObject.GetComponent<UILabel>().text);
			Assert.Empty(All<ShopMenuItem>());
			TapPopupOk();

			// Back to the scene that the server names, else the shop closes to HomeMenu.
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Fact]
	public void BuyingStonesRunsTheFailurePathUnpaidAndCreditsNoStone()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);
			TapMenu("ストーン購入");

			Game.RunUntil(() => All<GoldShopListItem>().Length == 2);
			Game.Tap("item_01");	// ストーン10個

			GoldShopPopup popup = All<GoldShopMenu>().Single().m_sPopup;
			Game.RunUntil(() => popup.gameObject.activeSelf && popup.Text != string.Empty);
			Assert.Equal("購入に失敗しました", popup.Text);
			var status = game.Server.Posts.Single(p => p["func"] == "purchase_status");
			Assert.Equal("stone_010", status["product_id"]);
			Assert.Equal("not paid: no store here", status["status"]);
			Assert.DoesNotContain(game.Server.Posts, p => p["func"] == "otoisi_android");
			Assert.Equal(120, GameStateManager.g_stoneNum);	// the log-in's
			Assert.Equal(20, GameStateManager.g_PayStoneNum);
		}
	}

	[Fact]
	public void StonesOverTheMaximumAreRefusedBeforeTheStore()
	{
		using (Game game = new Game(Game.DataWith(Game.UserWith("user/user_login.json", ("OTOISI_CHARGE", GameDefine.sc_iGOLD_MAX - 5)))))
		{
			Boot(game);
			OpenShop(0);
			TapMenu("ストーン購入");

			Game.RunUntil(() => All<GoldShopListItem>().Length == 2);
			All<GoldShopListItem>().Single(i => i.m_sNameText.text == "ストーン10個").SendMessage("OnPressBuyBtn");

			GoldShopPopup popup = All<GoldShopMenu>().Single().m_sPopup;
			Game.RunUntil(() => popup.gameObject.activeSelf && popup.Text != string.Empty);
			Assert.Equal("所持最大量(" + GameDefine.sc_iGOLD_MAX + ")を超えるため購入できません", popup.Text);
			Assert.DoesNotContain(game.Server.Posts, p => p["func"] == "purchase_status");
		}
	}

	[Fact]
	public void TheStoneBalanceShowsTheStonesHeld()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);
			TapMenu("ストーン所持数");

			Screen_Shop_Confirm confirm = null;
			Game.RunUntil(() => (confirm = All<Screen_Shop_Confirm>().FirstOrDefault()) != null);
			Assert.Equal("120個", confirm.m_totalStoneLabel.text);
			Assert.Equal("20個", confirm.m_payStoneLabel.text);
			Assert.Equal("100個", confirm.m_freeStoneLabel.text);

			confirm.SendMessage("DidTapClose");
			Game.RunUntil(() => All<Screen_Shop_Confirm>().Length == 0);
		}
	}

	[Fact]
	public void TheCostumeShopExchangesThePickedItemAndShowsTheResult()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(1, 2);

			Game.RunUntil(() => All<ShopDetailIcon>().Length == 2);
			Screen_Shop_Customize shop = All<Screen_Shop_Customize>().Single();
			Assert.Equal("夏の衣装", shop.m_itemNameLabel.text);
			Assert.Equal("3", shop.m_ticketLabel.text);
			Assert.Equal("40/100", shop.m_memberCountLabel.text);
			Game.Tap("member_face_btn", 2);
			Assert.Equal("冬の衣装", shop.m_itemNameLabel.text);
			Game.Tap("member_face_btn");

			shop.SendMessage("DidTapDecide");
			Game.RunUntil(() => Popup() != null);
			Assert.Equal("交換チケットを使って交換しますか？ 2枚\n「夏の衣装」", Popup().m_labelObject.GetComponent<UILabel>().text);
			TapPopupOk();

			Game.RunUntil(() => Popup() != null);
			Assert.Equal("交換しました", Popup().m_labelObject.GetComponent<UILabel>().text);
			var post = game.Server.Posts.Single(p => p["func"] == "shop_item_exchange");
			Assert.Equal("2", post["category_id"]);
			Assert.Equal("11", post["shopitem_id"]);
			TapPopupOk();
			Assert.Equal("1", shop.m_ticketLabel.text);
			Assert.Equal("41/100", shop.m_memberCountLabel.text);
		}
	}

	[Fact]
	public void TheCostumeShopRefusesAnItemDearerThanTheTicketsHeld()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(1, 2);
			Game.RunUntil(() => All<ShopDetailIcon>().Length == 2);
			Screen_Shop_Customize shop = All<Screen_Shop_Customize>().Single();
			Game.Tap("member_face_btn", 2);

			shop.SendMessage("DidTapDecide");
			TapPopupOk();

			Game.RunUntil(() => Popup() != null);
			Assert.Equal("交換チケットが足りません", Popup().m_labelObject.GetComponent<UILabel>().text);
			TapPopupOk();
			Assert.DoesNotContain(game.Server.Posts, p => p["func"] == "shop_item_exchange");
			Assert.Equal("3", shop.m_ticketLabel.text);
		}
	}

	// A tap on one plate of the shop top's menu opens that shop alone.
	[Theory]
	[InlineData(1, "Screen_Shop_Otoishi")]
	[InlineData(2, "Screen_Shop_Customize")]
	[InlineData(3, "UI Root (2D)_shop_confirmation_pop")]
	[InlineData(4, "Screen_Shop_memorial_select")]
	public void EachPlateOfTheShopTopOpensItsShop(int plate, string screen)
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);
			Game.RunUntil(() => All<ShopMenuItem>().Length == 4);

			Game.Tap("shopver2_btn_top", plate);

			string[] screens = { "Screen_Shop_Otoishi", "Screen_Shop_Customize", "UI Root (2D)_shop_confirmation_pop", "Screen_Shop_memorial_select" };
			Game.RunUntil(() => GameObject.Find(screen) != null);
			Assert.Equal(new[] { screen }, screens.Where(s => GameObject.Find(s) != null));
			Assert.Null(Popup());
		}
	}

	[Fact]
	public void TheMemorialShopListsMembersThenVariationsAndExchangesOne()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);
			Game.RunUntil(() => All<ShopMenuItem>().Length == 4);
			Game.Tap("shopver2_btn_top", 4);	// the memorial shop's plate

			Game.RunUntil(() => All<Shop_memorial_member>().Length == 2);
			Game.Tap("m_memberPrefab(Clone)");

			Game.RunUntil(() => All<Shop_memorial_costume>().Length == 1);
			Assert.Equal(2, All<Shop_memorial_btn>().Length);
			var list = game.Server.Posts.Last(p => p["func"] == "shop_member_variation_list");
			Assert.Equal("1", list["member_id"]);
			Assert.Equal("3", list["rarity"]);
			Shop_memorial_costume costume = All<Shop_memorial_costume>().Single();
			Assert.Equal("30", costume.m_cost.text);

			Game.Tap("m_variationPrefab(Clone)");
			TapPopupOk();

			Game.RunUntil(() => game.Server.Posts.Any(p => p["func"] == "shop_member_exchange"));
			var exchange = game.Server.Posts.Single(p => p["func"] == "shop_member_exchange");
			Assert.Equal("2", exchange["variation_id"]);
			// Already held (RESULT 2): no reveal, the result says so.
			Game.RunUntil(() => Popup() != null);
			Assert.Equal("購入が完了しました\n所持済みのメンバーのため育成ポイントになりました", Popup().m_labelObject.GetComponent<UILabel>().text);
			TapPopupOk();

			// The shop's bar stays on while its title is empty (the title alone hides): a second exchange goes as the first.
			Game.Tap("m_variationPrefab(Clone)");
			TapPopupOk();
			Game.RunUntil(() => game.Server.Posts.Count(p => p["func"] == "shop_member_exchange") == 2);
			TapPopupOk();
		}
	}

	[Fact]
	public void BackFromTheShopTopGoesToHomeMenu()
	{
		using (Game game = new Game())
		{
			Boot(game);
			OpenShop(0);
			Game.RunUntil(() => All<ShopMenuItem>().Length == 4);

			Game.Send("DidTapBack");

			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Fact]
	public void ASerialCodeIsPostedAndAnEmptyOneIsRefused()
	{
		using (Game game = new Game())
		{
			Boot(game);
			Game.Load("SerialCode");

			Game.Send("PressDecide");
			Game.RunUntil(() => Popup() != null);
			Assert.Equal("シリアルコードが入力されていません", Popup().m_labelObject.GetComponent<UILabel>().text);
			Assert.DoesNotContain(game.Server.Posts, p => p["func"] == "serial_code_input");
			TapPopupOk();

			Game.Tap("m_TextInput");
			Game.Send("OnInput", "AB12-CD34");
			Game.Send("PressDecide");
			Game.RunUntil(() => Popup() != null);
			var post = game.Server.Posts.Single(p => p["func"] == "serial_code_input");
			Assert.Equal("serial", post["page"]);
			Assert.Equal("AB12-CD34", post["serial_code"]);
			// RESULT 1: accepted.
			Assert.Equal("シリアルコードを受け付けました\nプレゼントボックスをご確認ください", Popup().m_labelObject.GetComponent<UILabel>().text);
			TapPopupOk();

			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "other_menu");
		}
	}

	[Fact]
	public void AWrongSerialCodeIsRefusedAndTheInputOpensAgain()
	{
		using (Game game = new Game())	// the server refuses the code WRONG000 (RESULT 2)
		{
			Boot(game);
			Game.Load("SerialCode");
			Game.Tap("m_TextInput");
			Game.Send("OnInput", "WRONG000");
			Game.Send("PressDecide");
			Game.RunUntil(() => Popup() != null);
			Assert.Equal("シリアルコードが正しくありません", Popup().m_labelObject.GetComponent<UILabel>().text);
			TapPopupOk();
			Assert.True(All<SerialCodeManager>().Single().m_TextInput.GetComponent<UIInput>().enabled);
		}
	}

	[Fact]
	public void ThePurchaseHistoryPagesThroughTheList()
	{
		using (Game game = new Game())
		{
			Boot(game);
			Game.Load("PurchaseHistory");
			PurchaseHistory history = All<PurchaseHistory>().Single();
			UILabel page = history.m_PageLabel.GetComponent<UILabel>();

			Game.RunUntil(() => All<PurchaseHistoryItem>().Length == 20);
			Assert.Equal("01/02", page.text);
			Assert.Equal("2016/01/01", All<PurchaseHistoryItem>()[0].m_DateLabel.GetComponent<UILabel>().text);
			Assert.False(Player.Tap("m_PrevButton"));	// switched off on the first page: not touched

			Game.Tap("m_NextButton");
			Game.RunUntil(() => All<PurchaseHistoryItem>().Length == 3);
			Assert.Equal("02/02", page.text);
			Assert.Equal("ストーン210個", All<PurchaseHistoryItem>()[0].m_ItemNameLabel.GetComponent<UILabel>().text);
			Assert.False(history.m_NextButton.GetComponent<UIButton>().isEnabled);

			Game.Tap("m_PrevButton");
			Game.RunUntil(() => All<PurchaseHistoryItem>().Length == 20);
			Assert.Equal("01/02", page.text);

			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "other_menu");
		}
	}
}
