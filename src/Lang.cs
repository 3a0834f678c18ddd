/// <summary>
/// Holds the game's Vietnamese interface text as public static fields: single strings for labels,
/// prompts and messages, and string arrays for texts chosen by index, such as map names, menu
/// entries and scripted dialogue. loadLang fills them by plain assignment, so it has to run before
/// any code reads them, because until then a field is null. The fields are shared and writable, so
/// any later assignment changes the text for every reader at once. Several sentences are split
/// across fields or array elements and only read as complete text once a name, number or price is
/// placed between the pieces.
/// </summary>
public class Lang
{
    /// <summary>
    /// Like the fields below it, this is null until loadLang assigns it, and callers read it
    /// directly as Lang.close.
    /// </summary>
    public static string close;

    public static string price;

    public static string chat;

    public static string chatWorld;

    public static string huyKetban;

    public static string addFriend;

    public static string del;

    public static string yourname;

    public static string username;

    public static string password;

    public static string re_password;

    public static string login;

    public static string menu;

    public static string select;

    public static string unselect;

    public static string done;

    public static string choimoi;

    public static string yes;

    public static string no;

    public static string choi_tiep;

    public static string daco_TK;

    public static string doi_TK_khac;

    public static string ok;

    public static string server;

    public static string quen_pass;

    public static string cau_hinh_thap;

    public static string setMusic;

    public static string about;

    public static string exit;

    public static string enable;

    public static string disable;

    public static string username_Null;

    public static string pass_Null;

    public static string hoithoat;

    public static string nameMax7char;

    public static string cancel;

    public static string back;

    public static string go;

    /// <summary>
    /// day and Day differ only by case: loadLang gives day the lowercase word "ngày" and Day the
    /// capitalised "Ngày".
    /// </summary>
    public static string day;

    public static string Day;

    public static string Week;

    public static string hour;

    public static string minute;

    public static string choose;

    public static string use;

    public static string useItem;

    public static string remove;

    public static string cmdBuy;

    public static string cmdSell;

    public static string cmdAddSkillPoint;

    public static string cmdHotKey;

    public static string cmdThao;

    public static string cmdFashion;

    public static string disconnect;

    public static string again;

    public static string damage;

    public static string manalost;

    public static string range;

    public static string rangedame;

    public static string target;

    public static string rangeLan;

    public static string delay;

    public static string typeSkill;

    public static string skillnew;

    /// <summary>
    /// NumItem and numitem (below) are separate fields that differ only by case, holding "Số lượng"
    /// and "số lượng".
    /// </summary>
    public static string NumItem;

    public static string xu;

    public static string gem;

    public static string Lv;

    public static string rank;

    public static string bound;

    public static string point;

    public static string Nv;

    public static string main;

    public static string sub;

    public static string achievement;

    public static string daily;

    public static string canReceive;

    public static string loop;

    public static string pleaseWaiting;

    public static string nhan;

    public static string nhanBoSung;

    public static string noti_Nhanlai;

    public static string noti_Nhanlai2;

    /// <summary>
    /// traQuest and traquest (below) are distinct fields that differ only by case, and loadLang
    /// sets both to "Trả".
    /// </summary>
    public static string traQuest;

    public static string next;

    public static string previous;

    public static string logout;

    public static string getdatafail;

    public static string doingLogin;

    public static string show;

    public static string complete;

    public static string huy;

    public static string quest;

    public static string miss;

    public static string change_pk;

    public static string remove_pk;

    public static string not_exist;

    public static string item;

    public static string sell;

    public static string numitem;

    public static string buy;

    public static string pvp;

    public static string deny;

    public static string xong;

    public static string register;

    public static string chuanhap_username;

    public static string chuanhapmk;

    public static string mkchuadung;

    public static string sdtkhople;

    public static string emailkhople;

    public static string checkAcc_ao;

    public static string messDead;

    public static string messDead_obj;

    public static string in_;

    public static string nextLv;

    public static string nhanquest;

    public static string traquest;

    public static string velang;

    public static string hoisinh;

    public static string hoisinhgem;

    public static string hoisinhtime;

    public static string connectfail;

    public static string HpFull;

    public static string MpFull;

    public static string autoUse;

    public static string on;

    public static string off;

    public static string captchaChat;

    public static string captchaChat_fire;

    public static string captchaChat_end;

    public static string addHotKey;

    public static string cancelHotKey;

    public static string Tab_hanhtrang;

    public static string Tab_kho;

    public static string Tab_hanhtrangClan;

    public static string Tab_trangbi;

    public static string Tab_Thongtin;

    public static string Tab_kynang;

    public static string Tab_noitai;

    public static string Tab_chatWorld;

    public static string Tab_thanhvienClan;

    public static string Tab_chatClan;

    public static string Tab_HistoryClan;

    public static string clanRequest;

    public static string clanXinVao;

    public static string ongbut;

    public static string strBlackInfo;

    public static string checkVersion;

    public static string forgetPass;

    public static string waiting;

    public static string start;

    public static string downloading;

    public static string clan;

    public static string overpower;

    public static string itemQuest;

    public static string sellAll;

    public static string notified_buy_hair;

    public static string notified_buy_cloak;

    public static string thongTin;

    public static string Cost;

    public static string enchant_point;

    public static string auto;

    public static string sound;

    public static string setting;

    public static string tuychinh;

    public static string enchant;

    public static string errEnchantStone;

    public static string chatSell;

    public static string chatsell_getmoney;

    public static string chatsell_remove;

    public static string chatsell_endSell;

    public static string money_clan;

    public static string money_personal;

    public static string chatSell_Err_1;

    public static string chatSell_Err_2;

    public static string chatSell_Err_3;

    public static string cuahang;

    public static string chatsell_inputPrice;

    public static string chatsell_rangePrice;

    public static string loirao;

    public static string chatsell_AutoChat;

    public static string clan_toctruong;

    public static string clan_tocpho;

    public static string clan_truonglao;

    public static string clan_chiensi;

    public static string chatclan;

    public static string ngaytruoc;

    public static string hon1tuan;

    public static string phuttruoc;

    public static string gio;

    public static string change;

    public static string donate;

    public static string slogan;

    public static string sloganChange;

    public static string donateCoinText;

    public static string donateGemText;

    public static string errDonateCoin;

    public static string errDonateGem;

    public static string owner;

    public static string system;

    public static string onlynum;

    public static string area;

    public static string notified_remove_itemLocked;

    public static string notified_remove_potion;

    public static string kygui;

    public static string phongchuc;

    public static string nhuong;

    public static string giangchuc;

    public static string duoi;

    public static string nhuongNoti;

    public static string duoiNoti;

    public static string at;

    public static string reward;

    public static string noti_reg;

    public static string noti_reg_ao;

    public static string notified_use_unlock_item;

    public static string notified_enchantstone_unlock_item;

    public static string notified_quest_cancel;

    public static string catvao;

    public static string layra;

    public static string bovao;

    public static string discounted;

    public static string game;

    public static string notiPVP;

    public static string chimAnKheChat;

    public static string kiemduyet_ten;

    public static string kiemduyet_namsinh;

    public static string kiemduyet_diachi;

    public static string kiemduyet_cmnd;

    public static string kiemduyet_ngaycap;

    public static string kiemduyet_noicap;

    public static string kiemduyet_dienthoai;

    public static string Kiemduyet_notiReg;

    public static string dinhanh;

    public static string friend;

    public static string inbox;

    public static string open;

    public static string quadangnhap;

    public static string level_up;

    public static string them;

    public static string split;

    public static string unMount;

    public static string with;

    public static string success_rate;

    public static string have;

    public static string donthave;

    public static string pcSizeNoti;

    public static string win;

    public static string notiGemGiaoTiep;

    public static string strDiaLogCollect_1;

    public static string withPrice;

    public static string notiInappFalse;

    public static string notified_buy;

    public static string outofNum;

    public static string mounted;

    public static string InventoryFull;

    public static string dakham;

    public static string rakhoi;

    public static string dayExpired;

    public static string stop;

    public static string continue_s;

    public static string not_enough;

    public static string do_you_want_to_continue;

    public static string delRms;

    public static string chientruong;

    public static string enhancement;

    public static string repair;

    /// <summary>
    /// The array fields from here on are read by position, so the element order written in loadLang
    /// decides which text each index returns.
    /// </summary>
    public static string[] NPC_Name;

    public static string[] mapNames;

    public static string[] mTypeSkill;

    public static string[] mTypeDamage;

    public static string[] mClass;

    public static string[] mQuickMenu;

    public static string[] createchar_selectChar;

    public static string[] createchar_selectChar_rChat;

    public static string[] createchar_strNPC;

    public static string[] createChar_ongbutchat;

    public static string[] createChar_minuongchat;

    public static string[] createChar_vuahungchat;

    public static string[] createChar_sontinhchat;

    public static string[] createChar_thuytinhchat;

    public static string[] strOption;

    public static string[] chatSell_Err_4;

    public static string[] chatAnXin;

    public static string[] affStr;

    public static string[] ErrXaPhu;

    public static string[] boatSea_chat;

    public static string[] boatSea_chatSpeed;

    public static string[] mInfoTab;

    public static string[] luckyJar_ChatDone;

    public static string[] luckyJar_ChatWait;

    public static string[] luckyJar_ChatErr;

    public static string[] Date;

    public static string[] captchaChat_endBua;

    /// <summary>
    /// Jagged arrays: the outer index picks a group, such as one speaker or one scene, and the
    /// inner index picks a line within it.
    /// </summary>
    public static string[][] loginChat;

    public static string[][] mCutSceneStr;

    public static string[][] google_listGems;

    /// <summary>
    /// Assigns the text fields one by one, and no assignment depends on another, so their order
    /// doesn't matter. Each call builds new arrays, so a second call replaces the array references,
    /// while any code that kept an earlier array still holds the old one.
    /// </summary>
    public static void loadLang()
	{
		// Single-element array: index 0 is the only valid index, and index 1 or above throws
		// IndexOutOfRangeException.
		Lang.captchaChat_endBua = new string[]
		{
			"Aaa!Đại giaaaaa!"
		};
		Lang.repair = "Sửa";
		Lang.enhancement = "Cường hóa";
		// Index 0 is Monday ("Thứ 2") and index 6 is Sunday ("Chủ nhật"). System.DayOfWeek counts
		// Sunday as 0, so a DayOfWeek value d needs (d + 6) % 7: Sunday 0 gives 6, and Monday 1
		// gives 0.
		Lang.Date = new string[]
		{
			"Thứ 2",
			"Thứ 3",
			"Thứ 4",
			"Thứ 5",
			"Thứ 6",
			"Thứ 7",
			"Chủ nhật"
		};
		Lang.chientruong = "Chiến trường";
		Lang.delRms = "Tải lại dữ liệu";
		// Starts lowercase ("you want to continue?"), so it reads as the end of a longer sentence
		// rather than on its own.
		Lang.do_you_want_to_continue = "bạn có muốn tiếp tục?";
		Lang.not_enough = "Không đủ";
		Lang.stop = "Dừng";
		Lang.continue_s = "Tiếp tục";
		// Index 1 says the inventory needs three free slots for the prize. The three exists only
		// in this text, and nothing in this class checks slots.
		Lang.luckyJar_ChatErr = new string[]
		{
			"Phát tài nhớ tìm tới ta, thử vận may nha!",
			"Hành trang của quý khách cần có 3 ô trống để chứa quà!"
		};
		// Element 3 ends with the word for "number" and element 4 starts with "!", so together
		// they form one sentence with a gap after "number", and each alone is a fragment.
		Lang.luckyJar_ChatWait = new string[]
		{
			"Nhanh nhanh nào, còn tới lượt người khác!",
			"Ngươi làm gì chậm chạp vậy!",
			"Quý khách đang suy nghĩ gì vậy? Trong niêu thì toàn hàng quý cả thôi...",
			"Đừng có đập niêu số",
			"! Hối hận đó!!!"
		};
		// Seven taunts, at indices 0 to 6.
		Lang.luckyJar_ChatDone = new string[]
		{
			"Khá lắm bạn của ta ơi, đen lắm bạn số nhọ...",
			"Ngã ở đâu gấp đôi ở đó",
			"Đời không như là mơ, mơ rồi thì nên tỉnh lại...",
			"Chúng ta tiếp tục nào quý khách! hehe",
			"Đừng uống cà phê đen nữa... đen lắm rồi",
			"Nhân phẩm và ngươi là hai đường thẳng song song",
			"Đập mạnh cho cố... bay luôn phần thưởng"
		};
		// Holds only the closing word "times", which completes the sentence left open at the end
		// of noti_Nhanlai.
		Lang.noti_Nhanlai2 = "lần.";
		// Asks whether to claim compensation gifts at 3 gems each and ends with "at most you can
		// only receive", so a count followed by noti_Nhanlai2 completes it. The 3-gem cost is
		// written only in this text.
		Lang.noti_Nhanlai = "Bạn có muốn nhận quà bù không? Bạn sẽ tốn mỗi lần 3 ngọc.\nTối đa bạn chỉ nhận được";
		Lang.nhanBoSung = "Nhận lại";
		Lang.dayExpired = "Hết hạn";
		Lang.rakhoi = "ra khỏi";
		Lang.dakham = "đá khảm";
		Lang.InventoryFull = "Hành trang của ngươi đã đầy";
		Lang.mounted = "Mi đang dùng thú cưỡi";
		Lang.outofNum = "Mi đã dùng hết vật phẩm";
		// Opens with "Do you want to buy". withPrice ("với giá", "for the price") is the separate
		// piece that introduces the price after the item name.
		Lang.notified_buy = "Mi có muốn mua";
		Lang.notiInappFalse = "Mua thất bại";
		Lang.withPrice = "với giá";
		// A lead-in ("Do you want to open") with no object, so the name of the thing being opened
		// follows it.
		Lang.strDiaLogCollect_1 = "Mi có muốn mở";
		// Five pairs: [i][0] is a quantity written as digits and [i][1] is a price label that uses
		// dots for thousands and a đ suffix. Both are strings, so int.Parse works on [i][0]
		// ("2500" gives 2500), while [i][1] such as "1.099.000đ" is display text only.
		Lang.google_listGems = new string[][]
		{
			new string[]
			{
				"25",
				"22.000đ"
			},
			new string[]
			{
				"150",
				"109.000đ"
			},
			new string[]
			{
				"350",
				"219.000đ"
			},
			new string[]
			{
				"800",
				"449.000đ"
			},
			new string[]
			{
				"2500",
				"1.099.000đ"
			}
		};
		Lang.notiGemGiaoTiep = "Mi không có đủ ngọc";
		Lang.win = "Thắng";
		Lang.pcSizeNoti = "Bạn có muốn thoát để thay đổi kích thước màn hình không?";
		// have and donthave are lowercase fragments ("có", "không có") that sit inside a longer
		// sentence.
		Lang.have = "có";
		Lang.donthave = "không có";
		Lang.success_rate = "tỉ lệ thành công";
		Lang.with = "với";
		Lang.unMount = "Xuống";
		Lang.split = "Tách";
		Lang.level_up = "Nâng Cấp";
		Lang.quadangnhap = "Quà đăng nhập";
		Lang.open = "Mở";
		Lang.inbox = "Tin nhắn";
		Lang.friend = "Bạn bè";
		Lang.huyKetban = "Hủy kết bạn";
		Lang.addFriend = "Kết bạn";
		// Five prompts, one per info tab, in this order: item, skill, quest, day and activity. The
		// index must match the tab it describes.
		Lang.mInfoTab = new string[]
		{
			"Chọn vật phẩm để hiện thông tin",
			"Chọn kỹ năng để hiện thông tin",
			"Chọn nhiệm vụ để hiện thông tin",
			"Chọn ngày để hiện thông tin",
			"Chọn hoạt động để hiện thông tin"
		};
		// Two scenes with 10 and 9 lines, read as [scene][line]. Embedded \n characters split a
		// line across several rows.
		Lang.mCutSceneStr = new string[][]
		{
			new string[]
			{
				"Hôm nay là ngày lành tháng tốt\nmọi người tề tụ bên đây để tham gia lễ cưới của Sơn Tinh và Mỵ Nương.\nChúc mừng Vua Hùng có con rễ hiền.",
				"Ta đã có chồng rồi, ahihi",
				"Ặc ặc!",
				"Con rể chuẩn bị tiếp nhận nỗi khổ của ta bấy lâu nay nhé, haha!",
				"Sơn Tinh sẽ chịu khổ rồi đây!",
				"Haha!",
				"Aaaaaa!\nHãy đợi đấy!\nTa sẽ trả thù!",
				"Haha..!",
				"Hihi..!",
				"Vui quá, vui quá!"
			},
			new string[]
			{
				"Cám ơn mọi người đã đến gặp chúng ta.\nTrong sau cuộc thi kén rễ vừa rồi Thủy Tinh đã có hành động quá lỗ mãng\nta thay mặt Thủy Tinh và thần dân Thủy Thần xin lỗi mọi người.\nTrước là xin lỗi mọi người, sau là xin mọi người giúp đỡ chúng tôi.",
				"Có một thế lực bóng tối xuất hiện ở biển sâu đang phá hoại mọi thứ\nnhững nơi chúng đi qua sẽ không còn lại gì.\nLàng Thủy Thần của chúng ta không thể chống đỡ nổi nữa rồi\nmong mọi người giúp sức.",
				"Thật ra, ta và Mỵ Nương đều được Long Thần báo mộng\nnhờ chúng ta giúp sức cho ngài ấy và thần dân Thủy Thần.\nNgài cho chúng ta biết rằng thế lực bóng tối đang tấn công ngài ấy và trứng thần.\nTrong giấc mộng Long Thần, Rùa Thần đang chống lại thế lực bóng tối\nvà không thể nào bảo vệ được trứng thần, dòng dõi Long thần cuối cùng.",
				"Chuyện này hết sức nghiêm trọng\nta và thần dân Sơn Thần sẽ chung tay giúp đỡ mọi người chống lại thế lực này.\nNgoài ra, cha vợ ta còn phái Tướng quân và binh lính của người đến trợ giúp cho mọi người.",
				"Đối diện với một thế lực siêu nhiên như vậy\nchúng ta cũng chỉ biết cố gắng thôi.",
				"Vấn đề này chúng ta phải bàn tính thật kỹ mới được.\nBây giờ ta sẽ chia nhau hành động\nmột nhóm sẽ đi tiếp nhận trứng Long Thần để bảo vệ\nmột nhóm sẽ xem xét xung quanh để tìm hiểu về thế lực này.\nTừ thời khắc này chúng ta sẽ kề vai chiến đấu với nhau…!",
				"Mọi người chuẩn bị hành trang và làm theo kế hoạch của My Nương nào.",
				"Ta cũng đi thôi!",
				"Vâng!"
			}
		};
		Lang.dinhanh = "Đi nhanh";
		// Three crew shouts; boatSea_chatSpeed below holds the two lines for the fast case.
		Lang.boatSea_chat = new string[]
		{
			"Tiến lên anh em!",
			"Dô dô dô!",
			"Lâu dữ ta!"
		};
		Lang.boatSea_chatSpeed = new string[]
		{
			"Hahaha!",
			"Nhanh quá!"
		};
		// The kiemduyet_ fields are form labels for name, birth year, address, ID number, issue
		// date, place of issue and phone number.
		Lang.kiemduyet_ten = "Tên";
		Lang.kiemduyet_namsinh = "Năm sinh";
		Lang.kiemduyet_diachi = "Địa chỉ";
		Lang.kiemduyet_cmnd = "Số CMND";
		// The label itself gives the expected date order, day/month/year.
		Lang.kiemduyet_ngaycap = "Ngày cấp: ngày/tháng/năm";
		Lang.kiemduyet_noicap = "Nơi cấp";
		Lang.kiemduyet_dienthoai = "Số điện thoại";
		Lang.Kiemduyet_notiReg = string.Empty;
		Lang.chimAnKheChat = "Quạ quạ quạ!";
		Lang.notiPVP = "Mi không đủ tiền để thách đấu người ta.";
		Lang.game = "trò chơi";
		Lang.discounted = "Giảm còn";
		Lang.catvao = "Cất vào";
		Lang.layra = "Lấy ra";
		Lang.bovao = "Bỏ vào";
		Lang.noti_reg_ao = "Tài khoản của mi hiện chưa đăng ký!";
		Lang.noti_reg = "*Xin nhập Email hoặc Số Di Động của bạn chính xác, để khi quên mật khẩu còn lấy lại được.";
		Lang.reward = "Phần thưởng";
		Lang.at = "Tại";
		// Has no question mark, unlike nhuongNoti below, because the member's name follows it to
		// finish the question.
		Lang.duoiNoti = "Mi có muốn đuổi";
		Lang.nhuongNoti = "Mi có muốn nhường chức?";
		Lang.duoi = "Đuổi";
		Lang.giangchuc = "Giáng Chức";
		Lang.nhuong = "Nhường";
		Lang.phongchuc = "Phong chức";
		Lang.notified_remove_itemLocked = "Lưu ý: Đồ khóa khi vứt sẽ biến mất!";
		Lang.notified_remove_potion = "Lưu ý: Vật phẩm khi vứt sẽ biến mất!";
		// Index 0 has no text, index 1 reads "against players" and index 2 reads "against
		// monsters", so only indices 1 and 2 add a qualifier.
		Lang.affStr = new string[]
		{
			string.Empty,
			"đối với người",
			"đối với quái"
		};
		Lang.area = "Khu";
		// Five pieces: indices 0 to 2 are complete refusals, while index 3 ("Do you want to go
		// to") and index 4 ("for the price", the same text as withPrice) need a place name and a
		// price placed after them.
		Lang.ErrXaPhu = new string[]
		{
			"Ta không thể đưa mi tới",
			"Hãy chọn nơi khác",
			"Mi đang ở đây",
			"Mi có muốn tới",
			"với giá"
		};
		// Four begging lines, indices 0 to 3. Index 0 spans two rows through \n.
		Lang.chatAnXin = new string[]
		{
			"Ta đói quá!\nLàm ơn làm phước bố thí cho ta vài xu đi!",
			"Ta sắp chết đói rồi!",
			"Lạy ông đi qua bà đi lại, xin bố thí cho con vài xu!",
			"Xin hãy thương tình giúp đỡ lão già này với!"
		};
		// Only the message ("Numbers only"); the digit check isn't done here.
		Lang.onlynum = "Chỉ được nhập số";
		Lang.system = "Hệ thống";
		Lang.owner = "Chủ";
		Lang.errDonateCoin = "Không đủ xu để cống hiến";
		Lang.errDonateGem = "Không đủ ngọc để cống hiến";
		// The daily caps of 9999 xu here and 20 gems below appear only in these prompt texts, and
		// nothing in this class enforces them.
		Lang.donateCoinText = "Nhập giá muốn cống hiến\n(Tối đa một ngày chỉ được 9999 xu)";
		Lang.donateGemText = "Nhập giá muốn cống hiến\n(Tối đa một ngày chỉ được 20 ngọc)";
		Lang.sloganChange = "Thay đổi khẩu hiệu";
		Lang.slogan = "Khẩu hiệu";
		Lang.donate = "Cống hiến";
		Lang.change = "Đổi";
		// phuttruoc, gio, ngaytruoc and hon1tuan are suffixes without a number: "5 " + phuttruoc
		// reads "5 phút trước" (5 minutes ago).
		Lang.phuttruoc = "phút trước";
		Lang.gio = "giờ";
		Lang.ngaytruoc = "ngày trước";
		Lang.hon1tuan = "1 tuần trước";
		// Four clan ranks, from the leader (Tộc trưởng) down to the warrior (Chiến sĩ).
		Lang.clan_toctruong = "Tộc trưởng";
		Lang.clan_tocpho = "Tộc Phó";
		Lang.clan_truonglao = "Trưởng lão";
		Lang.clan_chiensi = "Chiến sĩ";
		Lang.kygui = "Ký gửi";
		Lang.chatsell_AutoChat = "Nhập câu rao tự động";
		Lang.loirao = "Lời rao";
		// A plain display string for the allowed price span. No code here parses it or limits
		// prices with it.
		Lang.chatsell_rangePrice = "100-99.999.999";
		Lang.chatsell_inputPrice = "Nhập giá bán";
		Lang.cuahang = "Cửa hàng";
		Lang.chatSell_Err_1 = "Mi không có vật phẩm để rao bán!";
		Lang.chatSell_Err_2 = "Chưa có vật phẩm rao bán.";
		Lang.chatSell_Err_3 = "Người ta dẹp cửa hàng rồi!";
		// Five shop-blocking taunts, indices 0 to 4.
		Lang.chatSell_Err_4 = new string[]
		{
			"Xít ra, chỗ người ta buôn bán!",
			"Đi chỗ khác chơi!",
			"Mua gì ấy!",
			"Cản trở quá đấy!",
			"Xê ra nào!"
		};
		Lang.money_clan = "Quỹ bộ tộc";
		Lang.money_personal = "Cá nhân";
		Lang.chatsell_endSell = "Ngưng bán";
		// The same text as layra ("Lấy ra"), but a separate field, so editing one leaves the other
		// unchanged.
		Lang.chatsell_remove = "Lấy ra";
		Lang.chatsell_getmoney = "Nhận xu";
		Lang.chatSell = "Rao bán";
		Lang.errEnchantStone = "Mi không có trang bị phù hợp để khảm.";
		Lang.enchant = "Khảm";
		Lang.tuychinh = "Tùy chỉnh";
		Lang.setting = "Cài đặt";
		Lang.sound = "Âm thanh";
		Lang.auto = "Tự động";
		// Nine settings labels whose index must match the setting it names: index 3 turns on
		// background music, and index 6 repeats the text of cau_hinh_thap.
		Lang.strOption = new string[]
		{
			"Không nhặt đồ xanh",
			"Máu tự dùng",
			"N.lượng tự dùng",
			"Bật nhạc nền",
			"Bật tiếng động",
			"Hiện nón",
			"Cấu hình thấp",
			"Phím điều hướng",
			"Màn hình lớn"
		};
		Lang.Cost = "Tốn";
		Lang.enchant_point = "điểm khảm";
		Lang.thongTin = "Thông tin";
		Lang.notified_buy_cloak = "Mi muốn mua bằng?";
		// These four notices each start with "Lưu ý:" ("Note:") and warn of a loss that can't be
		// undone: old hair replaced, an item locked after use or inlay, or quest progress dropped.
		Lang.notified_buy_hair = "Lưu ý: Tóc cũ sẽ mất và thay thế bằng tóc mới!";
		Lang.notified_use_unlock_item = "Lưu ý: Sau khi sử dụng đồ sẽ bị khóa, không thể giao dich được!";
		Lang.notified_enchantstone_unlock_item = "Lưu ý: Sau khi khảm đồ sẽ bị khóa, không thể giao dich được!";
		Lang.notified_quest_cancel = "Lưu ý: Sau khi hủy nhiệm vụ sẽ mất toàn bộ tiến độ nhiệm vụ!";
		Lang.sellAll = "Bán hết";
		Lang.itemQuest = "Đồ nhiệm vụ";
		Lang.overpower = "Nộ";
		Lang.clan = "Bộ Tộc";
		Lang.downloading = "Đang tải dữ liệu";
		Lang.start = "Bắt đầu";
		Lang.waiting = "Xin chờ";
		// The same text as quen_pass. The two fields are independent, so a wording change needs
		// both.
		Lang.forgetPass = "Quên m.khẩu";
		Lang.checkVersion = "Đang kiểm tra dữ liệu trò chơi.";
		Lang.strBlackInfo = "Mấy ngày sau...!";
		// Eight narration lines, indices 0 to 7. The last two ask which side the player is on and
		// the player's name.
		Lang.createChar_ongbutchat = new string[]
		{
			"Vua Hùng thứ 18 có một người con gái tên Mỵ Nương",
			"Người xinh đẹp như hoa, tính nết hiền dịu...!",
			"hả!?!",
			"Nhà vua muốn kén cho nàng một người chồng thật xứng đáng.",
			"Một hôm có hai chàng trai đến, xin ra mắt nhà vua để cầu hôn.",
			"Một người là chúa của miền non cao, còn một người là chúa của vùng nước thẳm.",
			"Còn ngươi, ngươi ở phe nào?",
			"Ngươi tên là gì?"
		};
		// Index 4 spans two rows through \n, and index 5 begins with a space.
		Lang.createChar_minuongchat = new string[]
		{
			"Phụ Vương ơi, con muốn lấy chồng!!!",
			"Thắng được ta đi rồi hãy tính.",
			"Các ngươi hãy đánh thắng ta rồi mới tính tiếp...!",
			"Ta là Mỵ Nương đây, chưa thấy ai xinh đẹp như ta à!",
			"Chạy đâu cho thoát\nhahaha",
			" Cứu cứu!"
		};
		Lang.createChar_vuahungchat = new string[]
		{
			"hả!?!",
			"Cả hai đều xứng đáng làm rể ta cả cả.",
			"Tất cả dừng tay."
		};
		// Length is 5, but only indices 0 and 1 have text, and indices 2 to 4 are string.Empty.
		Lang.createChar_sontinhchat = new string[]
		{
			"Ta là Sơn Tinh, quê ở Ba Vì.",
			"Ta chỉ tay vô đâu thì chỗ đó mọc lên hàng dãy núi.",
			string.Empty,
			string.Empty,
			string.Empty
		};
		Lang.createChar_thuytinhchat = new string[]
		{
			"Còn ta Thủy Tinh, ở tận biển Đông.",
			"Ta còn kinh hơn, gọi gió, gió đến, hò mưa, mưa tới."
		};
		// The order is Archer, Hunter, Swordsman, Mage, while mClass lists Hunter before Archer,
		// so index 0 here (Archer) matches mClass[2], not mClass[1].
		Lang.createchar_selectChar = new string[]
		{
			"Ta là Cung Thủ",
			"Ta là Thợ Săn",
			"Ta là Kiếm Sĩ",
			"Ta là Pháp Sư"
		};
		Lang.createchar_selectChar_rChat = new string[]
		{
			"Chọn ta nè",
			"Ta ta",
			"Chọn ta đi"
		};
		Lang.createchar_strNPC = new string[]
		{
			"Ta giỏi hơn!",
			"Ta mới giỏi hơn!",
			"Ngươi chịu thua đi!",
			"Biết điều thì hãy đầu hàng đi!"
		};
		// Four speaker groups with 3, 3, 4 and 4 lines, read as loginChat[group][line].
		Lang.loginChat = new string[][]
		{
			new string[]
			{
				"Đánh đấm gì yếu xìu dậy!",
				"Anh Sơn cố lên!",
				"Thủy ơi, cố lên!"
			},
			new string[]
			{
				"Ai thắng ta gả Mỵ Nương cho!\nKhỏi cần kiếm voi gà gì hết!",
				"Hai đứa cố lên!",
				"Lẹ lẹ đi!"
			},
			new string[]
			{
				"Tao tới trước!",
				"Đầu hàng đi!",
				"Mày thua chắc rồi!",
				"Mày dẫn Nương về thủy cung để nó chết ngộp à!"
			},
			new string[]
			{
				"Tao mới tới trước!",
				"Mày thua đi, Nương là của tao!",
				"Tao dâng nước ngập hết làng mày giờ!",
				"Mày lì quá, chịu thua đi"
			}
		};
		// The same name as NPC_Name[6].
		Lang.ongbut = "Bụt";
		Lang.clanXinVao = "Xin vào bộ tộc";
		Lang.clanRequest = "Mời vào bộ tộc";
		// Tab labels; Tab_chatClan repeats the text of chat and inbox ("Tin nhắn") but is stored
		// separately.
		Lang.Tab_hanhtrang = "Hành trang";
		Lang.Tab_kho = "Kho";
		Lang.Tab_hanhtrangClan = "Rương bộ tộc";
		Lang.Tab_trangbi = "Trang bị";
		Lang.Tab_Thongtin = "Thông tin";
		Lang.Tab_kynang = "Kỹ năng";
		Lang.Tab_noitai = "Nội tại";
		Lang.Tab_thanhvienClan = "Thành viên";
		Lang.Tab_chatClan = "Tin nhắn";
		Lang.Tab_HistoryClan = "Lịch sử";
		Lang.Tab_chatWorld = "Tin thế giới";
		Lang.cancelHotKey = "Hủy gán phím";
		Lang.addHotKey = "Gán phím";
		Lang.captchaChat_fire = "Ta không ăn cái này...";
		Lang.captchaChat_end = "Cảm ơn, ta đi đây!";
		// One string that spans six rows through \n.
		Lang.captchaChat = "Hù !!!\nTa là ma đây, giả vờ hoảng sợ ta đi...\nĐói quá... Ngươi có gì cho ta ăn không?\nNè, ngươi có trái tim không vậy?\nMau cho ta ăn đi...\nPhải chọn đúng khẩu phần đó nha!";
		Lang.off = "tắt";
		Lang.on = "bật";
		Lang.autoUse = "Tự dùng";
		// The \n splits this label into two rows ("Return to village" / "go to sleep").
		Lang.velang = "Về làng\nđi ngủ";
		// hoisinh, hoisinhgem and hoisinhtime label the three wake-up choices after being knocked
		// out: plain, instant, and after a short wait.
		Lang.hoisinh = "Tỉnh dậy";
		Lang.hoisinhgem = "Tỉnh liền";
		Lang.hoisinhtime = "Xỉu 1 lát";
		Lang.HpFull = "Mi đang đầy máu";
		Lang.MpFull = "Mi đang đầy năng lượng";
		Lang.connectfail = "Không thể kết nối với máy chủ.\nVui lòng kiểm tra lại mạng di động và kết nối lại.";
		Lang.nhanquest = "Nhận ở";
		Lang.traquest = "Trả";
		Lang.nextLv = "Cấp tiếp theo";
		Lang.in_ = "trong";
		Lang.messDead = "Hết máu, xỉu rồi...";
		// Starts lowercase ("has knocked you out!"), so the name of whoever did it goes before it.
		Lang.messDead_obj = "đã đánh mi xỉu rồi!";
		Lang.checkAcc_ao = "Tài khoản của bạn hiện chưa đăng ký, nếu chơi mới sẽ mất nhân vật hiện tại.\n Bạn có muốn tiếp tục chơi mới không?";
		Lang.sdtkhople = "Số di động không hợp lệ. Xin nhập theo mẫu 0912345678 hoặc 84918765432";
		Lang.emailkhople = "Email không hợp lệ. Xin nhập theo mẫu tencuaban@yahoo.com hoặc tencuaban@gmail.com";
		Lang.mkchuadung = "Bạn nhập sai mật khẩu.";
		Lang.chuanhap_username = "Bạn chưa nhập email hoặc số di động.";
		Lang.chuanhapmk = "Bạn chưa nhập mật khẩu.";
		Lang.register = "Đăng ký";
		Lang.xong = "Xong";
		// 18 entries, indices 0 to 17, whose position decides what each menu slot shows; for
		// example, index 6 is "Thoát" (Exit) and index 17 is "Hoạt động" (Activities).
		Lang.mQuickMenu = new string[]
		{
			"Đăng ký",
			"Hành trang",
			"Kỹ năng",
			"Nội tại",
			"Nhiệm vụ",
			"Chat",
			"Thoát",
			"Cài đặt",
			"Bộ tộc",
			"Bạn bè",
			"Thường",
			"Tin nhắn",
			"Sáo Thần",
			"Nhận quà",
			"Nạp ngọc",
			"Xuống ngựa",
			"Bản đồ",
			"Hoạt động"
		};
		Lang.deny = "Từ chối";
		Lang.pvp = "Thách đấu";
		Lang.buy = "Mua";
		Lang.sell = "Bán";
		Lang.item = "Vật phẩm";
		Lang.not_exist = "không tồn tại";
		Lang.remove_pk = "Tháo cờ";
		Lang.change_pk = "Đổi cờ";
		Lang.miss = "Né đòn";
		Lang.quest = "Nhiệm vụ";
		Lang.huy = "Hủy";
		Lang.complete = "hoàn thành";
		Lang.show = "Hiển thị";
		Lang.doingLogin = "Đang đăng nhập.";
		Lang.getdatafail = "Lấy dữ liệu thất bại vui lòng thử lại.";
		Lang.logout = "Đăng xuất";
		Lang.next = "Tiếp";
		Lang.previous = "Trước";
		Lang.nhan = "Nhận";
		Lang.traQuest = "Trả";
		Lang.pleaseWaiting = "Vui lòng chờ.";
		Lang.Nv = "Nv";
		Lang.main = "Chính";
		Lang.sub = "Phụ";
		Lang.achievement = "Thành tựu";
		Lang.daily = "Hằng Ngày";
		Lang.loop = "Lặp";
		Lang.canReceive = "có thể nhận";
		Lang.point = "Điểm";
		Lang.bound = "Khóa";
		Lang.Lv = "Lv";
		Lang.rank = "Hạng";
		// Index 0 is "All", indices 1 to 4 are the four classes (Hunter, Archer, Swordsman, Mage),
		// and indices 5 and 6 are "Male" and "Female".
		Lang.mClass = new string[]
		{
			"Tất cả",
			"Thợ Săn",
			"Cung Thủ",
			"Kiếm Sĩ",
			"Pháp Sư",
			"Trai",
			"Gái"
		};
		// gem and xu are lowercase currency words for use after an amount: "20 " + gem reads "20
		// ngọc".
		Lang.gem = "ngọc";
		Lang.xu = "xu";
		Lang.numitem = "số lượng";
		Lang.NumItem = "Số lượng";
		Lang.skillnew = "Chiêu thức mới";
		Lang.damage = "Sát thương";
		Lang.manalost = "MP hao tổn";
		Lang.range = "Phạm vi thi triển";
		Lang.rangedame = "Phạm vi sát thương";
		Lang.target = "Số mục tiêu";
		Lang.rangeLan = "Phạm vi lan";
		Lang.delay = "Thời gian hồi";
		Lang.typeSkill = "Chiêu thức";
		// Seven labels, left in uppercase English unlike the rest; indices 5 and 6 both read
		// "Sub".
		Lang.mTypeSkill = new string[]
		{
			"COMMON",
			"ATTACK",
			"BUFF",
			"PASSIVE",
			"AURA",
			"Sub",
			"Sub"
		};
		Lang.again = "Thử lại";
		Lang.disconnect = "Mất kết nối...!";
		Lang.cmdThao = "Tháo";
		Lang.cmdFashion = "Thời Trang";
		Lang.cmdAddSkillPoint = "Cộng Điểm";
		Lang.cmdHotKey = "Phím tắt";
		Lang.cmdBuy = "Mua";
		Lang.cmdSell = "Bán";
		Lang.use = "Sử dụng";
		// Labels the equip action ("Mặc", "wear"), while use above holds the general "Sử dụng".
		Lang.useItem = "Mặc";
		Lang.remove = "Vứt bỏ";
		// 29 map names at indices 0 to 28. Reading index 29 or above throws
		// IndexOutOfRangeException.
		Lang.mapNames = new string[]
		{
			"Làng Sơn Thần",
			"Núi Sơn Thần",
			"Núi Sơn Thần 2",
			"Khu rừng hoang sơ",
			"Bãi đất trống",
			"Làng Thủy Thần",
			"Thủy Cung",
			"Thủy Cung 2",
			"Con tàu ma",
			"Rạn san hô",
			"Vương quốc Rồng",
			"Thành Mặt Trời",
			"Vùng đất Chăm Pa",
			"Vùng đất Chăm Pa 2",
			"Núi quái vật",
			"Nghĩa địa linh hồn",
			"Vịnh quái thú",
			"Vịnh quái thú 2",
			"Hang phù thủy",
			"Làng Đại Thụ",
			"Mộ rồng",
			"Tháp trời",
			"Đỉnh sấm chớp",
			"Chiến trường thây ma",
			"Vực âm phủ",
			"Núi lửa",
			"Đền Long Vương",
			"Đại sảnh",
			"Đấu trường"
		};
		// Seven NPC names, indices 0 to 6.
		Lang.NPC_Name = new string[]
		{
			"Mỵ Nương",
			"Vua Hùng",
			"Sơn Tinh",
			"Thủy Tinh",
			"Ốc sên",
			"Xa phu",
			"Bụt"
		};
		Lang.choose = "Chọn";
		Lang.day = "ngày";
		Lang.Day = "Ngày";
		Lang.Week = "Tuần";
		Lang.hour = "giờ";
		Lang.minute = "phút";
		Lang.go = "Đi";
		Lang.back = "Trở về";
		Lang.cancel = "Hủy";
		Lang.hoithoat = "Bạn muốn thoát khỏi trò chơi?";
		Lang.username_Null = "Bạn chưa nhập tài khoản.";
		Lang.pass_Null = "Bạn chưa nhập mật khẩu.";
		// "Shorter than 8 characters" means at most 7: a 7-character name meets it and an
		// 8-character one doesn't. This is only the message; the length check isn't in this class.
		Lang.nameMax7char = "Tên nhân vật phải ngắn hơn 8 ký tự.";
		Lang.enable = "Bật";
		Lang.disable = "Tắt";
		Lang.about = "Giới thiệu";
		Lang.cau_hinh_thap = "Cấu hình thấp";
		Lang.exit = "Thoát";
		Lang.quen_pass = "Quên m.khẩu";
		Lang.ok = "Ok";
		Lang.setMusic = "Âm thanh";
		Lang.server = "Máy chủ";
		Lang.close = "Đóng";
		Lang.price = "Giá";
		Lang.chat = "Tin nhắn";
		// Unlike Tab_chatWorld, this label includes the per-message price "(1 ngọc)" in its text.
		Lang.chatWorld = "Tin thế giới (1 ngọc)";
		Lang.chatclan = "Tin nhắn bộ tộc";
		Lang.del = "Xóa";
		Lang.yourname = "Tên mi là?";
		// The label lists both phone number and email, because the username field accepts either.
		Lang.username = "SĐT/Email";
		Lang.password = "Mật khẩu";
		Lang.re_password = "Nhập lại mật khẩu";
		Lang.login = "Đăng nhập";
		Lang.menu = "Menu";
		Lang.select = "Chọn";
		Lang.unselect = "Bỏ chọn";
		Lang.done = "Xong";
		Lang.yes = "Đồng ý";
		Lang.no = "Không";
		Lang.choimoi = "Chơi Mới";
		Lang.choi_tiep = "Chơi Tiếp";
		Lang.daco_TK = "Có Tài Khoản";
		// The last assignment; once it runs, Lang's fields hold their Vietnamese text.
		Lang.doi_TK_khac = "Đổi Tài Khoản";
	}
}
