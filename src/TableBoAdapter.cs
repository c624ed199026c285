/*
 * Shows a list of TableBo records in a RecyclerView, one row per table, with the table's name, a
 * taken or free label, the waiter's name and an icon. The constructor decodes the two icons once,
 * and every bound row reuses those two bitmaps. OnCreateViewHolder inflates a row and wires its
 * click. OnBindViewHolder fills the row from the record at the given position. A click raises
 * ItemClicked with that row's table and waiter.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace DrasaVan
{
  
    public class TableBoAdapter : RecyclerView.Adapter
    {
        private List<TableBo> _dataSource;
        private Android.Content.Context _context;
        private Android.Graphics.Bitmap _takenImage;
        private Android.Graphics.Bitmap _freeImage;
        private RecyclerView _recyclerView;

        /// <summary>
        /// The caller's list is kept by reference, not copied, so ItemCount and binding read its
        /// current contents. The RecyclerView is kept so that a clicked view can be mapped back to
        /// its row position.
        /// </summary>
        public TableBoAdapter(List<TableBo> dataSource, Android.Content.Context context, RecyclerView recyclerView)
        {
            _dataSource = dataSource;
            _context = context;

            _takenImage = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.tableTakenIcon);
            _freeImage = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.tableIcon);

            _recyclerView = recyclerView;
        }

        public delegate void ViewClicked(object sender, TableClickEventArgs e);

        public event ViewClicked ItemClicked;

        public override int ItemCount
        {
            get { return _dataSource.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var rowView = LayoutInflater.From(_context).Inflate(Resource.Layout.TableLayout, parent, false);
            var currViewHolder = new TableBoViewHolder(rowView);
            // The handler is attached once per holder, but holders are reused for different rows,
            // so the position is looked up when the click happens rather than captured here.
            currViewHolder.MainView.Click += (sender, args) =>
            {
                // With no subscriber the click does nothing.
                if (ItemClicked != null)
                {
                    int position = _recyclerView.GetChildLayoutPosition(currViewHolder.MainView);
                    ItemClicked(currViewHolder.MainView, new TableClickEventArgs {Table = _dataSource[position], Waiter = _dataSource[position].Waiter});
                }
            };
            return currViewHolder;

        }

        public class TableClickEventArgs : EventArgs
        {
            public Table Table { get; set; }

            public Waiter Waiter { get; set; }
        }

        private class TableBoViewHolder : RecyclerView.ViewHolder
        {
            public TableBoViewHolder(View v) : base(v)
            {
                MainView = v;
                ImageView = v.FindViewById<ImageView>(Resource.Id.tableImage);
                IsTakenText = v.FindViewById<TextView>(Resource.Id.tableIsTakenText);
                WaiterNameTxt = v.FindViewById<TextView>(Resource.Id.tableWaiterName);
                TableNameTxt = v.FindViewById<TextView>(Resource.Id.tableNameTxt);

            }

            public  View MainView { get; set; }

            public  ImageView ImageView { get; set; }

            public TextView IsTakenText { get; set; }

            public TextView WaiterNameTxt { get; set; }

            public TextView TableNameTxt { get; set; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var currHolder = holder as TableBoViewHolder;
            TableBo currentTable = _dataSource[position];
            currHolder.TableNameTxt.Text = String.Format("მაგიდა - {0}", currentTable.Name);

            // A taken table must have a Waiter, because its Name and LastName are read without a
            // null check.
            if (currentTable.IsTaken)
            {
                currHolder.IsTakenText.Text = "დაკავებულია";
                currHolder.WaiterNameTxt.Text = currentTable.Waiter.Name + " " + currentTable.Waiter.LastName;
                currHolder.ImageView.SetImageBitmap(_takenImage);
            }
            else
            {
                // The free branch clears the waiter text and sets the free icon, because a
                // recycled holder still shows whatever its previous row set.
                currHolder.IsTakenText.Text = "თავისუფალია";
                currHolder.WaiterNameTxt.Text = string.Empty;
                currHolder.ImageView.SetImageBitmap(_freeImage);
            }

        }

    }
}
