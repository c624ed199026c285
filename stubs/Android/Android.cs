// Stand-in for Android: a console device that runs the app's activities (see README).
using System.Collections.Concurrent;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Java.Lang { }
namespace Android.Runtime { }
namespace Android.Util { }
namespace Android.Views.InputMethods { }
namespace Android.Content.PM { public enum ScreenOrientation { Portrait } }
namespace Android.Graphics.Drawables { public class Drawable; }

namespace Android.OS
{
	public class Bundle;
	public enum BuildVersionCodes { Lollipop = 21 }
	/// <summary>
	/// SdkInt is fixed to Lollipop in this stub, unlike Android, which reports the device's actual
	/// API level.
	/// </summary>
	public static class Build { public static class VERSION { public static BuildVersionCodes SdkInt => BuildVersionCodes.Lollipop; } }
}

namespace Android.Content.Res
{
	public class Resources
	{
		internal string Load(int id)
		{
			var name = Device.Name(id);
			File.ReadAllBytes(Device.Path("drawable/" + name + ".png"));
			return name;
		}

		public Drawable GetDrawable(int id)
		{
			Load(id);
			// Reads the PNG only so that a missing file throws, then returns an empty Drawable,
			// unlike Android, which returns the decoded image.
			return new();
		}
	}
}

namespace Android.Graphics
{
	public class Bitmap(string name) { public override string ToString() => name; }
	public static class BitmapFactory { public static Bitmap DecodeResource(Resources res, int id) => new(res.Load(id)); }
}

namespace Android.Content
{
	public enum FileCreationMode { Private }
	public enum ActivityFlags { NewTask }
	public enum DialogButtonType { Neutral = -3, Negative, Positive }
	public class DialogClickEventArgs : EventArgs;

	public class Intent
	{
		public const string ActionMain = "android.intent.action.MAIN", CategoryHome = "android.intent.category.HOME";
		internal Type Activity;
		public Intent(string action) { }
		public Intent(Context packageContext, Type type) => Activity = type;
		public Intent AddCategory(string category) => this;
		public Intent AddFlags(ActivityFlags flags) => this;
	}

	public interface ISharedPreferences { string GetString(string key, string defValue); ISharedPreferencesEditor Edit(); }
	public interface ISharedPreferencesEditor { ISharedPreferencesEditor PutString(string key, string value); void Apply(); }

	class Preferences : Dictionary<string, string>, ISharedPreferences, ISharedPreferencesEditor
	{
		public string GetString(string key, string defValue) => this.GetValueOrDefault(key, defValue);
		/// <summary>
		/// Edit returns the same dictionary, so PutString takes effect at once and Apply does
		/// nothing; on Android edits show only after Apply or Commit, which also keep them beyond
		/// the process.
		/// </summary>
		public ISharedPreferencesEditor Edit() => this;
		public ISharedPreferencesEditor PutString(string key, string value)
		{
			this[key] = value;
			return this;
		}
		public void Apply() { }
	}

	public class Context
	{
		static readonly Dictionary<string, Preferences> preferences = new();
		public Resources Resources { get; } = new();
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => preferences.TryGetValue(name, out var found) ? found : preferences[name] = new();
		public void StartActivity(Intent intent) => Device.Start(intent);
	}
}

namespace Android.App
{
	public class ActivityAttribute : Attribute
	{
		public string Label, Icon, Theme;
		public bool MainLauncher;
		public Content.PM.ScreenOrientation ScreenOrientation;
	}

	public class Activity : Context
	{
		internal View Content;
		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		internal void Resume(bool create)
		{
			if (create)
				OnCreate(null);
			OnStart();
			OnResume();
		}
		public virtual void SetContentView(int layoutResID) => Content = LayoutInflater.From(this).Inflate(layoutResID, null, false);
		public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
		public void RunOnUiThread(Action action) => Device.Run(action);
		public void Finish() => Device.Finish(this);
	}

	public class AlertDialog
	{
		string title, message;
		internal readonly Button[] Buttons = new Button[3];
		public Button GetButton(int whichButton) => Buttons[-1 - whichButton];
		public void Dismiss() => Device.Dialog = null;
		public void Show()
		{
			Device.Dialog = this;
			Console.WriteLine($"dialog: {title}: {message} [{string.Join(", ", Buttons.Select(b => b.Text))}]");
		}

		public class Builder(Context context) : IDisposable
		{
			readonly AlertDialog dialog = new();
			public void SetTitle(string title) => dialog.title = title;
			public void SetMessage(string message) => dialog.message = message;
			/// <summary>
			/// The click handler is ignored in this stub, unlike Android, which calls it when the
			/// button is pressed; here only the Button's Click event fires.
			/// </summary>
			public void SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text);
			public void SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text);
			public void SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text);
			void SetButton(DialogButtonType which, string text) => dialog.Buttons[-1 - (int)which] = new(context) { Text = text };
			public AlertDialog Create() => dialog;
			public void Dispose() { }
		}
	}

	class Device : SynchronizationContext
	{
		static readonly BlockingCollection<Action> work = new();
		static readonly List<Activity> activities = new();
		internal static AlertDialog Dialog;

		public override void Post(SendOrPostCallback callback, object state) => Run(() => callback(state));
		internal static void Run(Action action) => work.Add(action);

		static void Main()
		{
			SetSynchronizationContext(new Device());
			new Thread(() => { while (Console.ReadLine() is string line) Run(() => Command(line.Split(' ', 3))); }) { IsBackground = true }.Start();
			Start(new(null, Assembly.GetEntryAssembly().GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
			while (true)
			{
				if (!work.TryTake(out var action))
				{
					Print(activities[^1].Content);
					Console.WriteLine();
					action = work.Take();
				}
				action();
			}
		}

		static void Command(string[] words)
		{
			var view = Dialog?.Buttons.FirstOrDefault(b => b.Text == words[1]) ?? activities[^1].FindViewById<View>(Ids[words[1]]);
			if (words[0] == "type")
				((TextView)view).Text = words.ElementAtOrDefault(2);
			else if (words[0] == "pick" && view is Spinner spinner)
				spinner.SelectedItemPosition = int.Parse(words[2]);
			else if (words[0] == "pick")
				((ViewGroup)view).Children[int.Parse(words[2])].PerformClick();
			else if (words[0] == "click")
				view.PerformClick();
		}

		static void Print(View view)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			if (view.Id != 0)
				Console.WriteLine(Name(view.Id) + ": " + view.Describe());
			(view as ViewGroup)?.Children.ForEach(Print);
		}

		internal static void Start(Intent intent)
		{
			if (intent.Activity == null)
			{
				Console.WriteLine("home");
				// An intent with no activity class, such as the home intent, ends the whole
				// process here, unlike Android, which shows the home screen.
				Environment.Exit(0);
			}
			Console.WriteLine(intent.Activity.Name);
			activities.Add((Activity)Activator.CreateInstance(intent.Activity));
			activities[^1].Resume(true);
		}

		internal static void Finish(Activity activity)
		{
			var shown = activity == activities[^1];
			activities.Remove(activity);
			if (shown)
				activities[^1].Resume(false);
		}

		internal static readonly Dictionary<string, int> Ids = Assembly.GetEntryAssembly().GetTypes().Where(t => t.FullName.Contains("Resource+")).SelectMany(t => t.GetFields()).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
		internal static string Name(int value) => Ids.First(r => r.Value == value).Key;
		internal static string Path(string file) => AppContext.BaseDirectory + "Resources/" + file;
	}
}

namespace Android.Views
{
	public enum ViewStates { Visible, Invisible = 4 }

	public class View(Context context)
	{
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public event EventHandler Click;
		internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
		internal virtual string Describe() => "";
		/// <summary>
		/// Does nothing in this stub; Android sets the view's background.
		/// </summary>
		public void SetBackgroundDrawable(Drawable background) { }
		public T FindViewById<T>(int id) where T : View => (T)(Id == id ? this : (this as ViewGroup)?.Children.Select(c => c.FindViewById<View>(id)).FirstOrDefault(v => v != null));
	}

	public class ViewGroup(Context context) : View(context) { internal readonly List<View> Children = new(); }

	public class LayoutInflater(Context context)
	{
		public static LayoutInflater From(Context context) => new(context);
		/// <summary>
		/// Ignores root and attachToRoot and returns a detached tree, unlike Android, which adds
		/// the view to root when attachToRoot is true.
		/// </summary>
		public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Make(XElement.Load(Device.Path("layout/" + Device.Name(resource) + ".axml")));

		View Make(XElement element)
		{
			var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName.Split('.')[^1]), context);
			string Read(string name) => (string)element.Attribute(XName.Get(name, "http://schemas.android.com/apk/res/android"));
			if (Read("id") is string id)
				view.Id = Device.Ids[id[5..]];
			if (view is TextView text)
				text.Text = Read("text");
			if (Read("visibility") == "invisible")
				view.Visibility = ViewStates.Invisible;
			(view as ViewGroup)?.Children.AddRange(element.Elements().Select(Make));
			return view;
		}
	}
}

namespace Android.Widget
{
	public class TextView(Context context) : View(context)
	{
		public string Text { get; set => field = value ?? ""; } = "";
		internal override string Describe() => Text;
	}

	public class EditText(Context context) : TextView(context);
	public class Button(Context context) : TextView(context);
	public class RelativeLayout(Context context) : ViewGroup(context);
	public class LinearLayout(Context context) : ViewGroup(context);

	public class ImageView(Context context) : View(context)
	{
		Bitmap image;
		public void SetImageBitmap(Bitmap bm) => image = bm;
		internal override string Describe() => image?.ToString();
	}

	public class Spinner(Context context) : View(context)
	{
		public BaseAdapter Adapter { get; set; }
		public int SelectedItemPosition { get; internal set; }
		internal override string Describe() => string.Join(" | ", Enumerable.Range(0, Adapter?.Count ?? 0).Select(i => (i == SelectedItemPosition ? "*" : "") + Adapter.GetView(i, null, null).Describe()));
	}

	public abstract class BaseAdapter
	{
		public abstract int Count { get; }
		public abstract View GetView(int position, View convertView, ViewGroup parent);
	}

	public enum ToastLength { Short }

	public class Toast(string text)
	{
		public static Toast MakeText(Context context, string text, ToastLength duration) => new(text);
		public void Show() => Console.WriteLine("toast: " + text);
	}
}

namespace Android.Support.V7.App { public class ActionBarActivity : Activity; }

namespace Android.Support.V7.Widget
{
	public class RecyclerView(Context context) : ViewGroup(context)
	{
		Adapter adapter;
		LayoutManager layout;
		public void SetAdapter(Adapter adapter) => Fill(this.adapter = adapter, layout);
		public void SetLayoutManager(LayoutManager layout) => Fill(adapter, this.layout = layout);
		public int GetChildLayoutPosition(View child) => Children.IndexOf(child);

		/// <summary>
		/// Creates and binds a view for every item at once, without recycling, unlike Android's
		/// RecyclerView, which binds items only as they come into view.
		/// </summary>
		void Fill(Adapter adapter, LayoutManager layout)
		{
			Children.Clear();
			for (int i = 0; layout != null && i < adapter?.ItemCount; i++)
			{
				var holder = adapter.OnCreateViewHolder(this, 0);
				adapter.OnBindViewHolder(holder, i);
				Children.Add(holder.ItemView);
			}
		}

		public abstract class Adapter
		{
			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
		}

		public abstract class ViewHolder(View itemView) { public View ItemView { get; } = itemView; }
		public abstract class LayoutManager;
	}

	public class LinearLayoutManager(Context context) : RecyclerView.LayoutManager;
}
