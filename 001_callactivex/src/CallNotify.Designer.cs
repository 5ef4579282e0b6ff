namespace cn.norvenex.callnotify {
    public partial class CallNotify {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CallNotify));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "讯博电话精灵";
            this.notifyIcon.Visible = true;
           
       

           

            this.Name = "CallNotify";
            this.Load += new System.EventHandler(this.CallNotify_Load);
        }
    }
}
