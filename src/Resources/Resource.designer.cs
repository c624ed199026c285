namespace DrasaVan
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int
				common_signin_btn_dark_text_default = 2130837504,
				common_signin_btn_dark_text_normal = 2130837505,
				icon = 2130837506,
				tableIcon = 2130837507,
				tableTakenIcon = 2130837508;
		}

		public partial class Id
		{
			public const int
				loadingLayout = 2131034112,
				tablesView = 2131034113,
				waitersSpinner = 2131034114,
				passTxt = 2131034115,
				authBtn = 2131034116,
				serverUriTxt = 2131034117,
				saveBtn = 2131034118,
				tableImage = 2131034119,
				tableNameTxt = 2131034120,
				tableIsTakenText = 2131034121,
				tableWaiterName = 2131034122;
		}

		public partial class Layout
		{
			public const int
				Dash = 2130903040,
				Main = 2130903041,
				Settings = 2130903042,
				TableLayout = 2130903043;
		}
	}
}
