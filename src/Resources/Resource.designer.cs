namespace DrasaVan
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int common_signin_btn_dark_text_default = 2130837504;
			public const int common_signin_btn_dark_text_normal = 2130837505;
			public const int icon = 2130837506;
			public const int tableIcon = 2130837507;
			public const int tableTakenIcon = 2130837508;
		}

		public partial class Id
		{
			public const int loadingLayout = 2131034112;
			public const int tablesView = 2131034113;
			public const int waitersSpinner = 2131034114;
			public const int passTxt = 2131034115;
			public const int authBtn = 2131034116;
			public const int serverUriTxt = 2131034117;
			public const int saveBtn = 2131034118;
			public const int tableImage = 2131034119;
			public const int tableNameTxt = 2131034120;
			public const int tableIsTakenText = 2131034121;
			public const int tableWaiterName = 2131034122;
		}

		public partial class Layout
		{
			public const int Dash = 2130903040;
			public const int Main = 2130903041;
			public const int Settings = 2130903042;
			public const int TableLayout = 2130903043;
		}
	}
}
