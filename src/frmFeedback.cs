using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;

namespace CaldaLix.MsnServer
{
    public partial class frmFeedback : Form
    {
        public frmFeedback()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 绑定意见/建议/留言
        /// </summary>
        private void BindFeedBackList()
        {
            try
            {
                FeedBack fb = new FeedBack();
                IList<FeedBackInfo> list = fb.GetList();
                this.ListView.SuspendLayout();
                this.ListView.Items.Clear();
                ListViewItem lvi;
                foreach (FeedBackInfo item in list)
                {
                    lvi = new ListViewItem();
                    lvi.Text = item.UserName;
                    lvi.SubItems.Add(item.CreateDate.ToShortDateString());
                    lvi.SubItems.Add(item.Content);
                    lvi.Tag = item;
                    this.ListView.Items.Add(lvi);
                }
                this.ListView.ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            int count = this.ListView.Items.Count;
            bool isChecked = this.chkAll.Checked;
            for (int i = 0; i < count; i++)
            {
                this.ListView.Items[i].Checked = isChecked;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int count = this.ListView.CheckedItems.Count;
            if (count < 1)
            {
                MessageBox.Show("最少选择一条记录。");
                return;
            }
            try
            {
                this.btnDelete.Enabled = false;
                string ids = string.Empty;
                FeedBackInfo feed;
                for (int i = 0; i < count; i++)
                {
                    feed = this.ListView.CheckedItems[i].Tag as FeedBackInfo;
                    if (feed != null)
                    {
                        ids += (string.IsNullOrEmpty(ids) ? "" : ",") + feed.ID;
                    }
                }

                FeedBack fb = new FeedBack();
                fb.Delete(ids);
                this.btnDelete.Enabled = true;
                this.chkAll.Checked = false;
                this.BindFeedBackList();
                MessageBox.Show("删除成功！");
            }
            catch (Exception ex)
            {
                this.btnDelete.Enabled = true;
                MessageBox.Show("发送失败：" + ex.Message);
            }
        }

        private void frmFeedback_Load(object sender, EventArgs e)
        {
            this.BindFeedBackList();
        }
    }
}
