// Kept by hand in place of the Resource.designer.cs that the Xamarin.Android build generates: one
// const int per resource under Resources/ (named as the files and the @+id/ and <string>/<color> names).
#pragma warning disable 1591

namespace Presentation
{
	public partial class Resource
	{
		public partial class Color
		{

			// aapt resource value: 0x7F040000
			public const int graySecondary = 2130968576;

			// aapt resource value: 0x7F040001
			public const int InventoryRed = 2130968577;

			// aapt resource value: 0x7F040002
			public const int mainColor = 2130968578;

			// aapt resource value: 0x7F040003
			public const int RetailGreen = 2130968579;

			// aapt resource value: 0x7F040004
			public const int titleBarBackground = 2130968580;

			private Color()
			{
			}
		}

		public partial class Drawable
		{

			// aapt resource value: 0x7F020000
			public const int abc_ic_ab_back_mtrl_am_alpha = 2130837504;

			// aapt resource value: 0x7F020001
			public const int back = 2130837505;

			// aapt resource value: 0x7F020002
			public const int blank = 2130837506;

			// aapt resource value: 0x7F020003
			public const int ic_action_navigation_closedrawer = 2130837507;

			// aapt resource value: 0x7F020004
			public const int IconBarcodeSmall = 2130837508;

			// aapt resource value: 0x7F020005
			public const int settings = 2130837509;

			private Drawable()
			{
			}
		}

		public partial class Id
		{

			// aapt resource value: 0x7F060000
			public const int action_discard = 2131099648;

			// aapt resource value: 0x7F060001
			public const int action_ok = 2131099649;

			// aapt resource value: 0x7F060002
			public const int barcodeImage = 2131099650;

			// aapt resource value: 0x7F060003
			public const int barcodeScannerImageView = 2131099651;

			// aapt resource value: 0x7F060004
			public const int buttonSubmit = 2131099652;

			// aapt resource value: 0x7F060005
			public const int content_frame = 2131099653;

			// aapt resource value: 0x7F060006
			public const int delete = 2131099654;

			// aapt resource value: 0x7F060007
			public const int edit = 2131099655;

			// aapt resource value: 0x7F060008
			public const int imageEmpty = 2131099656;

			// aapt resource value: 0x7F060009
			public const int itemCount = 2131099657;

			// aapt resource value: 0x7F06000A
			public const int itemListRecyclerView = 2131099658;

			// aapt resource value: 0x7F06000B
			public const int itemLookupRecyclerView = 2131099659;

			// aapt resource value: 0x7F06000C
			public const int itemScanButton = 2131099660;

			// aapt resource value: 0x7F06000D
			public const int itemSearchView = 2131099661;

			// aapt resource value: 0x7F06000E
			public const int lastupdated = 2131099662;

			// aapt resource value: 0x7F06000F
			public const int licence = 2131099663;

			// aapt resource value: 0x7F060010
			public const int lineCount = 2131099664;

			// aapt resource value: 0x7F060011
			public const int llEmptyView = 2131099665;

			// aapt resource value: 0x7F060012
			public const int llSearchView = 2131099666;

			// aapt resource value: 0x7F060013
			public const int logDate = 2131099667;

			// aapt resource value: 0x7F060014
			public const int login_button = 2131099668;

			// aapt resource value: 0x7F060015
			public const int logMessage = 2131099669;

			// aapt resource value: 0x7F060016
			public const int maskmenu_changeuom = 2131099670;

			// aapt resource value: 0x7F060017
			public const int maskmenu_delete = 2131099671;

			// aapt resource value: 0x7F060018
			public const int maskmenu_editqty = 2131099672;

			// aapt resource value: 0x7F060019
			public const int menu_login_errorlog = 2131099673;

			// aapt resource value: 0x7F06001A
			public const int menu_login_replicate = 2131099674;

			// aapt resource value: 0x7F06001B
			public const int menu_login_settings = 2131099675;

			// aapt resource value: 0x7F06001C
			public const int menu_logout = 2131099676;

			// aapt resource value: 0x7F06001D
			public const int menu_pos = 2131099677;

			// aapt resource value: 0x7F06001E
			public const int menuExport = 2131099678;

			// aapt resource value: 0x7F06001F
			public const int menuExportDatabase = 2131099679;

			// aapt resource value: 0x7F060020
			public const int menuRecyclerView = 2131099680;

			// aapt resource value: 0x7F060021
			public const int password = 2131099681;

			// aapt resource value: 0x7F060022
			public const int reset = 2131099682;

			// aapt resource value: 0x7F060023
			public const int rvDocumentLines = 2131099683;

			// aapt resource value: 0x7F060024
			public const int save = 2131099684;

			// aapt resource value: 0x7F060025
			public const int searchView = 2131099685;

			// aapt resource value: 0x7F060026
			public const int send = 2131099686;

			// aapt resource value: 0x7F060027
			public const int settingsBatchSize = 2131099687;

			// aapt resource value: 0x7F060028
			public const int settingsSave = 2131099688;

			// aapt resource value: 0x7F060029
			public const int settingsStoreId = 2131099689;

			// aapt resource value: 0x7F06002A
			public const int settingsTerminalId = 2131099690;

			// aapt resource value: 0x7F06002B
			public const int settingsTimeout = 2131099691;

			// aapt resource value: 0x7F06002C
			public const int settingsUrl = 2131099692;

			// aapt resource value: 0x7F06002D
			public const int spnDocumentFilter = 2131099693;

			// aapt resource value: 0x7F06002E
			public const int svItemSearch = 2131099694;

			// aapt resource value: 0x7F06002F
			public const int toolbar = 2131099695;

			// aapt resource value: 0x7F060030
			public const int tvItemCount = 2131099696;

			// aapt resource value: 0x7F060031
			public const int tvLineCount = 2131099697;

			// aapt resource value: 0x7F060032
			public const int txtEmpty = 2131099698;

			// aapt resource value: 0x7F060033
			public const int username = 2131099699;

			// aapt resource value: 0x7F060034
			public const int vwEmpty = 2131099700;

			// aapt resource value: 0x7F060035
			public const int writeOffPhtoImageView = 2131099701;

			// aapt resource value: 0x7F060100
			public const int menuCaption = 2131099904;

			// aapt resource value: 0x7F060101
			public const int documentSearchId = 2131099905;

			// aapt resource value: 0x7F060700
			public const int rowTitle = 2131101440;

			// aapt resource value: 0x7F060701
			public const int rowDetail = 2131101441;

			// aapt resource value: 0x7F060702
			public const int txtEmptyList = 2131101442;

			// aapt resource value: 0x7F060703
			public const int documentRecyclerView = 2131101443;

			// aapt resource value: 0x7F060704
			public const int lineQty = 2131101444;

			// aapt resource value: 0x7F060705
			public const int lineOverflow = 2131101445;

			// aapt resource value: 0x7F060706
			public const int documentLineInfo = 2131101446;

			// aapt resource value: 0x7F060707
			public const int documentLineQty = 2131101447;

			// aapt resource value: 0x7F060708
			public const int listSearchView = 2131101448;

			// aapt resource value: 0x7F060800
			public const int journalItemDescription = 2131101696;

			// aapt resource value: 0x7F060801
			public const int journalItemQty = 2131101697;

			// aapt resource value: 0x7F060802
			public const int journalOverflow = 2131101698;

			// aapt resource value: 0x7F060803
			public const int journalLineInfo = 2131101699;

			// aapt resource value: 0x7F060804
			public const int journalLineQty = 2131101700;

			// aapt resource value: 0x7F060805
			public const int areaSearchView = 2131101701;

			// aapt resource value: 0x7F060806
			public const int maskRecyclerView = 2131101702;

			// aapt resource value: 0x7F060807
			public const int maskRowCaption = 2131101703;

			// aapt resource value: 0x7F060808
			public const int maskRowCount = 2131101704;

			// aapt resource value: 0x7F060900
			public const int menu_item_actions = 2131101952;

			// aapt resource value: 0x7F060102
			public const int utilityRecyclerView = 2131099906;

			// aapt resource value: 0x7F060103
			public const int whoamiStaff = 2131099907;

			// aapt resource value: 0x7F060104
			public const int whoamiStore = 2131099908;

			// aapt resource value: 0x7F060105
			public const int whoamiTerminal = 2131099909;

			// aapt resource value: 0x7F060106
			public const int whoamiDevice = 2131099910;

			private Id()
			{
			}
		}

		public partial class Layout
		{

			// aapt resource value: 0x7F030000
			public const int document = 2130903040;

			// aapt resource value: 0x7F030001
			public const int ErrorLogLayout = 2130903041;

			// aapt resource value: 0x7F030002
			public const int ErrorLogRow = 2130903042;

			// aapt resource value: 0x7F030003
			public const int fragment_inv_menu = 2130903043;

			// aapt resource value: 0x7F030004
			public const int InventoryLayout = 2130903044;

			// aapt resource value: 0x7F030005
			public const int ItemDocumentLayout = 2130903045;

			// aapt resource value: 0x7F030006
			public const int LocationDocumentLayout = 2130903046;

			// aapt resource value: 0x7F030007
			public const int LoginFragment = 2130903047;

			// aapt resource value: 0x7F030008
			public const int LookupDetail = 2130903048;

			// aapt resource value: 0x7F030009
			public const int MaskDetail = 2130903049;

			// aapt resource value: 0x7F03000A
			public const int SettingsLayout = 2130903050;

			// aapt resource value: 0x7F030100
			public const int MenuRow = 2130903296;

			// aapt resource value: 0x7F030101
			public const int DocumentSearchDialog = 2130903297;

			// aapt resource value: 0x7F030700
			public const int ListRow = 2130904832;

			// aapt resource value: 0x7F030701
			public const int DocumentList = 2130904833;

			// aapt resource value: 0x7F030702
			public const int DocumentLineRow = 2130904834;

			// aapt resource value: 0x7F030703
			public const int DocumentLineDialog = 2130904835;

			// aapt resource value: 0x7F030800
			public const int JournalRow = 2130905088;

			// aapt resource value: 0x7F030801
			public const int JournalLineDialog = 2130905089;

			// aapt resource value: 0x7F030802
			public const int MaskList = 2130905090;

			// aapt resource value: 0x7F030803
			public const int MaskRow = 2130905091;

			// aapt resource value: 0x7F030900
			public const int LookupSearch = 2130905344;

			// aapt resource value: 0x7F030102
			public const int UtilityList = 2130903298;

			// aapt resource value: 0x7F030103
			public const int WhoAmI = 2130903299;

			private Layout()
			{
			}
		}

		public partial class Menu
		{

			// aapt resource value: 0x7F070000
			public const int document_line_popup_menu = 2131165184;

			// aapt resource value: 0x7F070001
			public const int document_local_menu = 2131165185;

			// aapt resource value: 0x7F070002
			public const int document_network_menu = 2131165186;

			// aapt resource value: 0x7F070003
			public const int ErrorLogMenu = 2131165187;

			// aapt resource value: 0x7F070004
			public const int MaskContextMenu = 2131165188;

			// aapt resource value: 0x7F070005
			public const int menu_login = 2131165189;

			// aapt resource value: 0x7F070006
			public const int menu_login_pos = 2131165190;

			// aapt resource value: 0x7F070007
			public const int menu_menu = 2131165191;

			// aapt resource value: 0x7F070008
			public const int Ok_discard = 2131165192;

			// aapt resource value: 0x7F070900
			public const int item_context_menu = 2131167488;

			// aapt resource value: 0x7F070700
			public const int unsent_documents_menu = 2131166976;

			private Menu()
			{
			}
		}

		public partial class String
		{

			// aapt resource value: 0x7F050000
			public const int alertreplicate_profile_message = 2131034112;

			// aapt resource value: 0x7F050001
			public const int app_name = 2131034113;

			// aapt resource value: 0x7F050002
			public const int AreaMandatoryForCountType = 2131034114;

			// aapt resource value: 0x7F050003
			public const int blind_recount_count = 2131034115;

			// aapt resource value: 0x7F050004
			public const int blind_recount_wrong = 2131034116;

			// aapt resource value: 0x7F050005
			public const int btCaptionOk = 2131034117;

			// aapt resource value: 0x7F050006
			public const int cancel = 2131034118;

			// aapt resource value: 0x7F050007
			public const int check_license_message = 2131034119;

			// aapt resource value: 0x7F050008
			public const int choose_uom = 2131034120;

			// aapt resource value: 0x7F050009
			public const int CountingTypeNotFoundError = 2131034121;

			// aapt resource value: 0x7F05000A
			public const int CountingTypeNotStartedError = 2131034122;

			// aapt resource value: 0x7F05000B
			public const int days_left_trial = 2131034123;

			// aapt resource value: 0x7F05000C
			public const int DeviceDoesNotHaveCamera = 2131034124;

			// aapt resource value: 0x7F05000D
			public const int discard_journal = 2131034125;

			// aapt resource value: 0x7F05000E
			public const int document_all = 2131034126;

			// aapt resource value: 0x7F05000F
			public const int document_delete = 2131034127;

			// aapt resource value: 0x7F050010
			public const int document_entered = 2131034128;

			// aapt resource value: 0x7F050011
			public const int document_item_count = 2131034129;

			// aapt resource value: 0x7F050012
			public const int document_item_not_in_existing_document = 2131034130;

			// aapt resource value: 0x7F050013
			public const int document_line_count = 2131034131;

			// aapt resource value: 0x7F050014
			public const int document_line_delete = 2131034132;

			// aapt resource value: 0x7F050015
			public const int document_line_reset = 2131034133;

			// aapt resource value: 0x7F050016
			public const int document_local = 2131034134;

			// aapt resource value: 0x7F050017
			public const int document_remaining = 2131034135;

			// aapt resource value: 0x7F050018
			public const int document_save = 2131034136;

			// aapt resource value: 0x7F050019
			public const int document_send = 2131034137;

			// aapt resource value: 0x7F05001A
			public const int DocumentHasNoChanges = 2131034138;

			// aapt resource value: 0x7F05001B
			public const int DocumentsSkipped = 2131034139;

			// aapt resource value: 0x7F05001C
			public const int EmptyBarcodeString = 2131034140;

			// aapt resource value: 0x7F05001D
			public const int EmptyInputStringSupplied = 2131034141;

			// aapt resource value: 0x7F05001E
			public const int EmptyMaskForCountingType = 2131034142;

			// aapt resource value: 0x7F05001F
			public const int EmptyNoLocations = 2131034143;

			// aapt resource value: 0x7F050020
			public const int EmptyStatusString = 2131034144;

			// aapt resource value: 0x7F050021
			public const int EmptyValueSplit = 2131034145;

			// aapt resource value: 0x7F050022
			public const int ErrorGeneric = 2131034146;

			// aapt resource value: 0x7F050023
			public const int ErrorNoScanData = 2131034147;

			// aapt resource value: 0x7F050024
			public const int ErrorNotAuthenticated = 2131034148;

			// aapt resource value: 0x7F050025
			public const int ErrorScanValidate = 2131034149;

			// aapt resource value: 0x7F050026
			public const int ErrorTimeOut = 2131034150;

			// aapt resource value: 0x7F050027
			public const int ErrorUnknown = 2131034151;

			// aapt resource value: 0x7F050028
			public const int InvalidBarcode = 2131034152;

			// aapt resource value: 0x7F050029
			public const int InvalidCapacity = 2131034153;

			// aapt resource value: 0x7F05002A
			public const int InvalidCountingType = 2131034154;

			// aapt resource value: 0x7F05002B
			public const int InvalidDimensions = 2131034155;

			// aapt resource value: 0x7F05002C
			public const int InvalidEmailAddress = 2131034156;

			// aapt resource value: 0x7F05002D
			public const int InvalidGlobalDimensionValue = 2131034157;

			// aapt resource value: 0x7F05002E
			public const int InvalidInputString = 2131034158;

			// aapt resource value: 0x7F05002F
			public const int InvalidItemTemplateCode = 2131034159;

			// aapt resource value: 0x7F050030
			public const int InvalidItemUOM = 2131034160;

			// aapt resource value: 0x7F050031
			public const int InvalidOutput = 2131034161;

			// aapt resource value: 0x7F050032
			public const int InvalidPrinterType = 2131034162;

			// aapt resource value: 0x7F050033
			public const int InvalidQty = 2131034163;

			// aapt resource value: 0x7F050034
			public const int InvalidQtyInBin = 2131034164;

			// aapt resource value: 0x7F050035
			public const int InvalidSpaceType = 2131034165;

			// aapt resource value: 0x7F050036
			public const int InvalidStatusForMobile = 2131034166;

			// aapt resource value: 0x7F050037
			public const int InvalidStatusForPos = 2131034167;

			// aapt resource value: 0x7F050038
			public const int InvalidVariantCode = 2131034168;

			// aapt resource value: 0x7F050039
			public const int InvalidWarehouseStructureCode = 2131034169;

			// aapt resource value: 0x7F05003A
			public const int ItemBarcodeRequired = 2131034170;

			// aapt resource value: 0x7F05003B
			public const int items_count = 2131034171;

			// aapt resource value: 0x7F05003C
			public const int journal_count = 2131034172;

			// aapt resource value: 0x7F05003D
			public const int last_updated_label = 2131034173;

			// aapt resource value: 0x7F05003E
			public const int licence_check_exception_mbox = 2131034174;

			// aapt resource value: 0x7F05003F
			public const int login_button = 2131034175;

			// aapt resource value: 0x7F050040
			public const int login_failed = 2131034176;

			// aapt resource value: 0x7F050041
			public const int login_password = 2131034177;

			// aapt resource value: 0x7F050042
			public const int login_username = 2131034178;

			// aapt resource value: 0x7F050043
			public const int maintainence_msg = 2131034179;

			// aapt resource value: 0x7F050044
			public const int menu_change_uom = 2131034180;

			// aapt resource value: 0x7F050045
			public const int menu_delete = 2131034181;

			// aapt resource value: 0x7F050046
			public const int menu_discard = 2131034182;

			// aapt resource value: 0x7F050047
			public const int menu_edit = 2131034183;

			// aapt resource value: 0x7F050048
			public const int menu_edit_qty = 2131034184;

			// aapt resource value: 0x7F050049
			public const int menu_errorlog = 2131034185;

			// aapt resource value: 0x7F05004A
			public const int menu_export = 2131034186;

			// aapt resource value: 0x7F05004B
			public const int menu_export_database = 2131034187;

			// aapt resource value: 0x7F05004C
			public const int menu_logout = 2131034188;

			// aapt resource value: 0x7F05004D
			public const int menu_pos = 2131034189;

			// aapt resource value: 0x7F05004E
			public const int menu_replicate = 2131034190;

			// aapt resource value: 0x7F05004F
			public const int menu_reset = 2131034191;

			// aapt resource value: 0x7F050050
			public const int menu_save = 2131034192;

			// aapt resource value: 0x7F050051
			public const int menu_send = 2131034193;

			// aapt resource value: 0x7F050052
			public const int menu_settings = 2131034194;

			// aapt resource value: 0x7F050053
			public const int No = 2131034195;

			// aapt resource value: 0x7F050054
			public const int no = 2131034196;

			// aapt resource value: 0x7F050055
			public const int no_stores_user_id = 2131034197;

			// aapt resource value: 0x7F050056
			public const int no_valid_licence = 2131034198;

			// aapt resource value: 0x7F050057
			public const int no_valid_licence_de = 2131034199;

			// aapt resource value: 0x7F050058
			public const int no_valid_licence_over = 2131034200;

			// aapt resource value: 0x7F050059
			public const int no_valid_store = 2131034201;

			// aapt resource value: 0x7F05005A
			public const int NoCountingTypeReceived = 2131034202;

			// aapt resource value: 0x7F05005B
			public const int NoDeviceId = 2131034203;

			// aapt resource value: 0x7F05005C
			public const int NoEmployeeReceived = 2131034204;

			// aapt resource value: 0x7F05005D
			public const int NoInventorySetupRecord = 2131034205;

			// aapt resource value: 0x7F05005E
			public const int NoItemFoundByBarcode = 2131034206;

			// aapt resource value: 0x7F05005F
			public const int NoLinesInCountingType = 2131034207;

			// aapt resource value: 0x7F050060
			public const int NoRecordsSentToPOS = 2131034208;

			// aapt resource value: 0x7F050061
			public const int NoRecordsToDeleteInCountingEntry = 2131034209;

			// aapt resource value: 0x7F050062
			public const int NoRecordsToDeleteInCountingEntryBin = 2131034210;

			// aapt resource value: 0x7F050063
			public const int NoRecordsToInsert = 2131034211;

			// aapt resource value: 0x7F050064
			public const int NoRecordsToInsertInCountingEntryBin = 2131034212;

			// aapt resource value: 0x7F050065
			public const int NoRecordsToUpdateInCountingEntry = 2131034213;

			// aapt resource value: 0x7F050066
			public const int NoRecordsToUpdateInCountingEntryBin = 2131034214;

			// aapt resource value: 0x7F050067
			public const int NoRecordsWereUpdated = 2131034215;

			// aapt resource value: 0x7F050068
			public const int NoValueReceived = 2131034216;

			// aapt resource value: 0x7F050069
			public const int OK = 2131034217;

			// aapt resource value: 0x7F05006A
			public const int Ok = 2131034218;

			// aapt resource value: 0x7F05006B
			public const int ok = 2131034219;

			// aapt resource value: 0x7F05006C
			public const int OperationCancelled = 2131034220;

			// aapt resource value: 0x7F05006D
			public const int ParsingError = 2131034221;

			// aapt resource value: 0x7F05006E
			public const int PleaseWaitDocument = 2131034222;

			// aapt resource value: 0x7F05006F
			public const int PleaseWaitLookingUpCustomer = 2131034223;

			// aapt resource value: 0x7F050070
			public const int PleaseWaitLookingUpItem = 2131034224;

			// aapt resource value: 0x7F050071
			public const int PleaseWaitLookingUpVendor = 2131034225;

			// aapt resource value: 0x7F050072
			public const int PleaseWaitRetrieveDocument = 2131034226;

			// aapt resource value: 0x7F050073
			public const int PleaseWaitSendingLinesMask = 2131034227;

			// aapt resource value: 0x7F050074
			public const int PleaseWaitSendNumbers = 2131034228;

			// aapt resource value: 0x7F050075
			public const int QuantityFound = 2131034229;

			// aapt resource value: 0x7F050076
			public const int RecordLineDoNotExist = 2131034230;

			// aapt resource value: 0x7F050077
			public const int RecordNotInCountingEntryTable = 2131034231;

			// aapt resource value: 0x7F050078
			public const int RecordWasDeleted = 2131034232;

			// aapt resource value: 0x7F050079
			public const int replication_clear_db = 2131034233;

			// aapt resource value: 0x7F05007A
			public const int replication_clear_db_message = 2131034234;

			// aapt resource value: 0x7F05007B
			public const int replication_exception = 2131034235;

			// aapt resource value: 0x7F05007C
			public const int replication_exception_mbox = 2131034236;

			// aapt resource value: 0x7F05007D
			public const int replication_in_progress = 2131034237;

			// aapt resource value: 0x7F05007E
			public const int settings_batch_size = 2131034238;

			// aapt resource value: 0x7F05007F
			public const int settings_save = 2131034239;

			// aapt resource value: 0x7F050080
			public const int settings_store_id = 2131034240;

			// aapt resource value: 0x7F050081
			public const int settings_terminal_id = 2131034241;

			// aapt resource value: 0x7F050082
			public const int settings_timeout = 2131034242;

			// aapt resource value: 0x7F050083
			public const int settings_title = 2131034243;

			// aapt resource value: 0x7F050084
			public const int settings_url = 2131034244;

			// aapt resource value: 0x7F050085
			public const int SingleOrDefaultError = 2131034245;

			// aapt resource value: 0x7F050086
			public const int StatusNotFoundError = 2131034246;

			// aapt resource value: 0x7F050087
			public const int unknown = 2131034247;

			// aapt resource value: 0x7F050088
			public const int UpdateValueNotSpecified = 2131034248;

			// aapt resource value: 0x7F050089
			public const int ValueNotInCache = 2131034249;

			// aapt resource value: 0x7F05008A
			public const int ValueWasDeleted = 2131034250;

			// aapt resource value: 0x7F05008B
			public const int Yes = 2131034251;

			// aapt resource value: 0x7F05008C
			public const int yes = 2131034252;

			// aapt resource value: 0x7F050700
			public const int variant_title = 2131035904;

			// aapt resource value: 0x7F050701
			public const int variant_none = 2131035905;

			// aapt resource value: 0x7F050702
			public const int document_line_entered = 2131035906;

			// aapt resource value: 0x7F050800
			public const int journal_line_uom = 2131036160;

			// aapt resource value: 0x7F050801
			public const int journal_line_counted = 2131036161;

			// aapt resource value: 0x7F050703
			public const int document_none = 2131035907;

			// aapt resource value: 0x7F050900
			public const int item_actions = 2131036416;

			// aapt resource value: 0x7F050704
			public const int active_document_count = 2131035908;

			// aapt resource value: 0x7F050705
			public const int vendor_none = 2131035909;

			// aapt resource value: 0x7F050706
			public const int customer_none = 2131035910;

			// aapt resource value: 0x7F050707
			public const int menu_send_all = 2131035911;

			// aapt resource value: 0x7F050100
			public const int whoami_staff = 2131034368;

			// aapt resource value: 0x7F050101
			public const int whoami_store = 2131034369;

			// aapt resource value: 0x7F050102
			public const int whoami_terminal = 2131034370;

			// aapt resource value: 0x7F050103
			public const int whoami_device = 2131034371;

			// aapt resource value: 0x7F050104
			public const int data_retrieval_row = 2131034372;

			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
