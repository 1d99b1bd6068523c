namespace ECL310_RemoteConsole
{
  partial class ECL310_DeviceConsoleControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.accordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.accordionControlElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
      this.eclProductInfoLabelControl = new DevExpress.XtraEditors.LabelControl();
      this.eclDeviceModelInfoLabelControl = new DevExpress.XtraEditors.LabelControl();
      this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
      this.setSimpleButton = new DevExpress.XtraEditors.SimpleButton();
      this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.eclNameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.timer = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
      this.layoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.eclNameLayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      this.SuspendLayout();
      // 
      // accordionControl
      // 
      this.accordionControl.AllowItemSelection = true;
      this.accordionControl.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement});
      this.accordionControl.ExpandElementMode = DevExpress.XtraBars.Navigation.ExpandElementMode.Multiple;
      this.accordionControl.ExpandGroupOnHeaderClick = false;
      this.accordionControl.Location = new System.Drawing.Point(5, 39);
      this.accordionControl.Name = "accordionControl";
      this.accordionControl.ShowGroupExpandButtons = false;
      this.accordionControl.Size = new System.Drawing.Size(231, 475);
      this.accordionControl.StyleController = this.layoutControl;
      this.accordionControl.TabIndex = 1;
      this.accordionControl.ElementClick += new DevExpress.XtraBars.Navigation.ElementClickEventHandler(this.accordionControl_ElementClick);
      // 
      // accordionControlElement
      // 
      this.accordionControlElement.Expanded = true;
      this.accordionControlElement.Name = "accordionControlElement";
      this.accordionControlElement.Text = "Параметры";
      // 
      // layoutControl
      // 
      this.layoutControl.Controls.Add(this.eclProductInfoLabelControl);
      this.layoutControl.Controls.Add(this.eclDeviceModelInfoLabelControl);
      this.layoutControl.Controls.Add(this.navigationFrame);
      this.layoutControl.Controls.Add(this.accordionControl);
      this.layoutControl.Controls.Add(this.setSimpleButton);
      this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl.Location = new System.Drawing.Point(0, 0);
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1180, 107, 650, 400);
      this.layoutControl.Root = this.Root;
      this.layoutControl.Size = new System.Drawing.Size(763, 545);
      this.layoutControl.TabIndex = 1;
      this.layoutControl.Text = "layoutControl1";
      // 
      // eclProductInfoLabelControl
      // 
      this.eclProductInfoLabelControl.Location = new System.Drawing.Point(5, 22);
      this.eclProductInfoLabelControl.Name = "eclProductInfoLabelControl";
      this.eclProductInfoLabelControl.Size = new System.Drawing.Size(753, 13);
      this.eclProductInfoLabelControl.StyleController = this.layoutControl;
      this.eclProductInfoLabelControl.TabIndex = 5;
      // 
      // eclDeviceModelInfoLabelControl
      // 
      this.eclDeviceModelInfoLabelControl.Location = new System.Drawing.Point(5, 5);
      this.eclDeviceModelInfoLabelControl.Name = "eclDeviceModelInfoLabelControl";
      this.eclDeviceModelInfoLabelControl.Size = new System.Drawing.Size(753, 13);
      this.eclDeviceModelInfoLabelControl.StyleController = this.layoutControl;
      this.eclDeviceModelInfoLabelControl.TabIndex = 4;
      // 
      // navigationFrame
      // 
      this.navigationFrame.Location = new System.Drawing.Point(240, 39);
      this.navigationFrame.Name = "navigationFrame";
      this.navigationFrame.SelectedPage = null;
      this.navigationFrame.Size = new System.Drawing.Size(518, 475);
      this.navigationFrame.TabIndex = 2;
      this.navigationFrame.Text = "navigationFrame1";
      // 
      // setSimpleButton
      // 
      this.setSimpleButton.Location = new System.Drawing.Point(162, 518);
      this.setSimpleButton.Name = "setSimpleButton";
      this.setSimpleButton.Size = new System.Drawing.Size(74, 22);
      this.setSimpleButton.StyleController = this.layoutControl;
      this.setSimpleButton.TabIndex = 0;
      this.setSimpleButton.Text = "Записать";
      this.setSimpleButton.Click += new System.EventHandler(this.setSimpleButton_Click);
      // 
      // Root
      // 
      this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.eclNameLayoutControlItem,
            this.layoutControlItem4});
      this.Root.Name = "Root";
      this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
      this.Root.Size = new System.Drawing.Size(763, 545);
      this.Root.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.accordionControl;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 34);
      this.layoutControlItem1.MaxSize = new System.Drawing.Size(235, 0);
      this.layoutControlItem1.MinSize = new System.Drawing.Size(235, 20);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(235, 479);
      this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.navigationFrame;
      this.layoutControlItem2.Location = new System.Drawing.Point(235, 34);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(522, 479);
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.setSimpleButton;
      this.layoutControlItem3.Location = new System.Drawing.Point(157, 513);
      this.layoutControlItem3.MaxSize = new System.Drawing.Size(78, 26);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(78, 26);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(78, 26);
      this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(235, 513);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(522, 26);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new System.Drawing.Point(0, 513);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(157, 26);
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // eclNameLayoutControlItem
      // 
      this.eclNameLayoutControlItem.Control = this.eclDeviceModelInfoLabelControl;
      this.eclNameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
      this.eclNameLayoutControlItem.Name = "eclNameLayoutControlItem";
      this.eclNameLayoutControlItem.Size = new System.Drawing.Size(757, 17);
      this.eclNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
      this.eclNameLayoutControlItem.TextVisible = false;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.eclProductInfoLabelControl;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 17);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(757, 17);
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // timer
      // 
      this.timer.Interval = 5000;
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
      // 
      // ECL310_DeviceConsoleControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl);
      this.Name = "ECL310_DeviceConsoleControl";
      this.Size = new System.Drawing.Size(763, 545);
      ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
      this.layoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.eclNameLayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      this.ResumeLayout(false);

    }

    private DevExpress.XtraBars.Navigation.AccordionControl accordionControl;
    private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement;
    private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraEditors.SimpleButton setSimpleButton;
    private DevExpress.XtraLayout.LayoutControlGroup Root;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraEditors.LabelControl eclDeviceModelInfoLabelControl;
    private DevExpress.XtraLayout.LayoutControlItem eclNameLayoutControlItem;
    private DevExpress.XtraEditors.LabelControl eclProductInfoLabelControl;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private System.Windows.Forms.Timer timer;
  }
}
