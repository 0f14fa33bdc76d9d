/*
 * Shows the hardware model as a tree in a small window. Nothing is shown until Refresh is clicked.
 * The handler first prints to the console the public types that derive from a few model base
 * types. It then rebuilds the tree from the root unit. Each unit, its properties, its control and
 * its child units are added recursively. Property values are rendered according to their runtime
 * type, and nested arrays and property lists recurse back through the value and property helpers.
 * Image indexes on the nodes refer to the icons loaded into imageList1 during InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using VelmeTro.Embedded;


namespace JALTETOR.GUI.GalriNia
{
	public class HardwareInfo : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem itmClose;
		private System.Windows.Forms.MenuItem itmRefresh;

		private System.Windows.Forms.TreeView treeView1;
		/// <summary>
		/// Holds eleven icons, in load order, so the tree code can address them as indexes 0 to 10.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;


		/// <summary>
		/// The tree stays empty until the Refresh menu item runs its handler.
		/// </summary>
		public HardwareInfo() {
			InitializeComponent();
		}


		private void itmRefresh_Click(object sender, EventArgs e) {
			Console.WriteLine("Interfaces implementing 'Unit'");
			// Each scan walks every type in the assembly that defines the base type. It keeps the
			// public types, other than the base itself, that IsAssignableFrom accepts, and splits
			// interfaces from classes.
			foreach (Type t in typeof(Unit).Assembly.GetTypes()) {
				if (t != typeof(Unit) &&
					t.IsPublic &&
					t.IsInterface) {
					if (typeof(Unit).IsAssignableFrom(t)) {
					}
				}
			}

			Console.WriteLine("Classes implementing 'Unit'");
			foreach (Type t in typeof(Unit).Assembly.GetTypes()) {
				if (t != typeof(Unit) &&
					t.IsPublic &&
					!t.IsInterface) {
					if (typeof(Unit).IsAssignableFrom(t)) {
					}
				}
			}

			Console.WriteLine("Interfaces implementing 'BasicControl'");
			foreach (Type t in typeof(BasicControl).Assembly.GetTypes()) {
				if (t != typeof(BasicControl) &&
					t.IsPublic &&
					t.IsInterface &&
					typeof(BasicControl).IsAssignableFrom(t)) {
					Console.WriteLine(String.Format("\t{0}", t.Name));
				}
			}

			Console.WriteLine("Classes implementing 'BasicControl'");
			foreach (Type t in typeof(BasicControl).Assembly.GetTypes()) {
				if (t != typeof(BasicControl) &&
					t.IsPublic &&
					!t.IsInterface &&
					typeof(BasicControl).IsAssignableFrom(t)) {
					Console.WriteLine(String.Format("\t{0}", t.Name));
				}
			}

			Console.WriteLine("Interfaces implementing 'PropertyValue'");
			foreach (Type t in typeof(PropertyValue).Assembly.GetTypes()) {
				if (t != typeof(PropertyValue) &&
					t.IsPublic &&
					t.IsInterface &&
					typeof(PropertyValue).IsAssignableFrom(t)) {
					Console.WriteLine(String.Format("\t{0}", t.Name));
				}
			}

			Console.WriteLine("Classes implementing 'PropertyValue'");
			foreach (Type t in typeof(PropertyValue).Assembly.GetTypes()) {
				if (t != typeof(PropertyValue) &&
					t.IsPublic &&
					!t.IsInterface &&
					typeof(PropertyValue).IsAssignableFrom(t)) {
					Console.WriteLine(String.Format("\t{0}", t.Name));
				}
			}

			// Clearing first keeps repeated refreshes from stacking duplicate trees.
			treeView1.Nodes.Clear();


			var hal = VelmeTro.WinCE.HelperClasses.Global.theHAL;

			TreeNodeCollection nodes = treeView1.Nodes;

			// The root unit is shown as a plain "Root" node. Only its child units are listed, not
			// its own name, type, properties or control.
			RootUnit root = HardwareModel.Instance.RootUnit;

			TreeNode node = new TreeNode("Root");
			node.ImageIndex = 10;
			node.SelectedImageIndex = node.ImageIndex;
			nodes.Add(node);
			EnumerateUnits(root.ChildUnits, node.Nodes);
			// Expanding after the children are added opens the whole branch that was just built.
			node.Expand();
		}


		/// <summary>
		/// Has no null check, so callers must pass a list. AddUnit checks ChildUnits before
		/// calling.
		/// </summary>
		private void EnumerateUnits(IdBasedList<Unit, HardwareModel.TypeId> units, TreeNodeCollection nodes) {
			for (int i = 0; i < units.Count; i++) {
				Unit unit = units[i];
				AddUnit(unit, nodes);
			}
		}


		/// <summary>
		/// Children are added in a fixed order: name, one node per type entry, motorization, a
		/// properties group, the control, then child units. Child units recurse back through
		/// EnumerateUnits.
		/// </summary>
		private void AddUnit(Unit unit, TreeNodeCollection nodes) {
			TreeNode node = new TreeNode(String.Format("Unit: {0}", unit.Name));
			node.ImageIndex = 10;
			node.SelectedImageIndex = node.ImageIndex;
			nodes.Add(node);

			node.Nodes.Add(new TreeNode(string.Format("Name = {0}", unit.Name)));

			{ // Add type
				UnitType type = unit.Type;
				AddUnitType(type, node.Nodes);
			}

			node.Nodes.Add(new TreeNode(string.Format("Motorization = {0}", unit.Motorization)));

			if (unit.Properties != null) {
				EnumerateProperties(unit.Properties, node.Nodes);
			}

			if (unit.Control != null) {
				AddControl(unit.Control, unit, node.Nodes);
			}


			if (unit.ChildUnits != null) {
				EnumerateUnits(unit.ChildUnits, node.Nodes);
			}

			node.Expand();
		}


		/// <summary>
		/// Adds one "Type =" node for each entry the UnitType indexer yields from 0 to Count-1.
		/// </summary>
		private void AddUnitType(UnitType type, TreeNodeCollection nodes) {
			for (int i = 0; i < type.Count; i++) {
				nodes.Add(new TreeNode(String.Format("Type = {0}", type[i])));
			}
		}


		/// <summary>
		/// Groups the properties under a single "Properties" node with icon 1, and adds each
		/// property beneath it.
		/// </summary>
		private void EnumerateProperties(IdBasedList<Property, HardwareModel.PropertyId> properties, TreeNodeCollection nodes) {
			TreeNode node = new TreeNode(String.Format("Properties"));
			node.ImageIndex = 1;
			node.SelectedImageIndex = node.ImageIndex;
			nodes.Add(node);
			for (int i = 0; i < properties.Count; i++) {
				AddProperty(properties[i], node.Nodes);
			}
		}


		/// <summary>
		/// Only the value is shown, labelled with the property's Id.
		/// </summary>
		private void AddProperty(Property property, TreeNodeCollection nodes) {
			{
				Property p = property;
				AddValue(p.Id, p.Value, nodes);
			}
		}


		/// <summary>
		/// Chooses icon 8 for a read-only value and icon 7 otherwise. A null value takes no icon
		/// index, so it falls back to the tree's default icon 0. The type tests run in order and
		/// the first match wins, so a value matching several types is formatted by the earliest
		/// branch. Any exception is swallowed, which drops or truncates only that value's node.
		/// </summary>
		private void AddValue(HardwareModel.PropertyId id, PropertyValue value, TreeNodeCollection nodes) {
			int index = (value != null && value.ReadOnly) ? 8 : 7;
			try {
				if (value == null) {
					nodes.Add(new TreeNode(String.Format("{0} = {1}", id, "{NULL}")));
				}
				else if (value is PropertyValueArray) {
					// The container node is added before its elements, so if an element fails it
					// is still listed.
					TreeNode node = new TreeNode(String.Format("{0} = {1}", id, value));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);

					PropertyValueArray v = (PropertyValueArray)value;
					EnumPropertyValueArray(id, v, node.Nodes);
				}
				else if (value is PropertyValueInt) {
					PropertyValueInt v = (PropertyValueInt)value;
					TreeNode node = new TreeNode(String.Format("{0} = (int){1}", id, v.Number));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);
				}
				else if (value is PropertyValueMethods) {
					PropertyValueMethods v = (PropertyValueMethods)value;
					TreeNode node = new TreeNode(String.Format("{0} = (Methods){1}", id, v.Methods));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);

					// Each method becomes a child node with icon 4 beneath the methods node.
					EnumPropertyValueMethods(v, node.Nodes);
				}
				else if (value is PropertyValueProperties) {
					PropertyValueProperties v = (PropertyValueProperties)value;
					TreeNode node = new TreeNode(String.Format("{0} = {1}", id, v.Properties));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);

					// Nested property lists recurse through AddProperty and AddValue, so
					// arbitrarily deep groups are shown.
					EnumPropertyValueProperties(v, node.Nodes);
				}
				else if (value is PropertyValueScalar) {
					PropertyValueScalar v = (PropertyValueScalar)value;
					TreeNode node = new TreeNode(String.Format("{0} = (Scalar){1}", id, v.ValueToString()));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);
				}
				else if (value is PropertyValueString) {
					PropertyValueString v = (PropertyValueString)value;
					TreeNode node = new TreeNode(String.Format("{0} = (String)\"{1}\"", id, v.Text));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);
				}
				else if (value != null) {
					TreeNode node = new TreeNode(String.Format("{0} = {1}", id, value));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);
				}
				else {
					TreeNode node = new TreeNode(String.Format("{0} = {1}", id, value));
					node.ImageIndex = index;
					node.SelectedImageIndex = node.ImageIndex;
					nodes.Add(node);
				}
			}
			catch {

			}
		}


		private void EnumPropertyValueMethods(PropertyValueMethods v, TreeNodeCollection nodes) {
			for (int i = 0; i < v.Methods.Count; i++) {
				AddPropertyValueMethod(v.Methods[i], nodes);
			}
		}


		private void AddPropertyValueMethod(EnumValueAsObject<HardwareModel.Method> o, TreeNodeCollection nodes) {
			TreeNode node = new TreeNode(String.Format("Method: {0}", o.Value));
			node.ImageIndex = 4;
			node.SelectedImageIndex = node.ImageIndex;
			nodes.Add(node);
		}


		/// <summary>
		/// Property lists and AddValue call each other, which is how nested property groups become
		/// nested subtrees.
		/// </summary>
		private void EnumPropertyValueProperties(PropertyValueProperties v, TreeNodeCollection nodes) {
			for (int i = 0; i < v.Properties.Count; i++) {
				AddProperty(v.Properties[i], nodes);
			}
		}

		/// <summary>
		/// Every element reuses the parent's id as its label. A three-element array under id X
		/// therefore gives one parent node and three children, each starting "X = ".
		/// </summary>
		private void EnumPropertyValueArray(HardwareModel.PropertyId id, PropertyValueArray v, TreeNodeCollection nodes) {
			for (int i = 0; i < v.Values.Count; i++) {
				AddValue(id, v.Values[i], nodes);
			}
		}


		/// <summary>
		/// The node is added before its text is set. If reading Current, Min or Max throws, the
		/// node keeps empty text but still receives its children. A motorization outside the four
		/// listed cases also leaves the text empty. Manual and Undefined never read the range
		/// values.
		/// </summary>
		private void AddControl(BasicControl control, Unit unit, TreeNodeCollection nodes) {
			TreeNode node = new TreeNode();
			nodes.Add(node);
			try {
				if (unit.Motorization == HardwareModel.MotorizationType.Encoded) {
					node.Text = String.Format("Control ({0}, {1}-{2} read-only)",
						control.Current, control.Min, control.Max);
				}
				else if (unit.Motorization == HardwareModel.MotorizationType.Motorized) {
					node.Text = String.Format("Control ({0}, {1}-{2} motorized)",
						control.Current, control.Min, control.Max);
				}
				else if (unit.Motorization == HardwareModel.MotorizationType.Manual) {
					node.Text = String.Format("Control (manual)");
				}
				else if (unit.Motorization == HardwareModel.MotorizationType.Undefined) {
					node.Text = String.Format("Control (undef)");
				}

			}
			catch {
			}

			// Control properties go directly under the control node, not into a separate
			// "Properties" group.
			if (control.ControlProperties != null) {
				for (int i = 0; i < control.ControlProperties.Count; i++) {
					Property p = control.ControlProperties[i];
					AddProperty(p, node.Nodes);
				}
			}

			if (control.Converters != null) {
				for (int i = 0; i < control.Converters.Count; i++) {
					MetricsConverter c = control.Converters[i];
					node.Nodes.Add(new TreeNode(String.Format("Converter {0}", c.Id)));
				}
			}

			// The runtime type is used, so the listed members are those of the concrete control
			// class.
			EnumMembers(control.GetType(), node.Nodes);
		}


		/// <summary>
		/// GetMembers with no arguments returns public instance and static members, including
		/// inherited ones. Property accessors therefore also appear as methods, for example
		/// "get_Name" next to "P: Name". Only methods and properties are shown; other member kinds
		/// are skipped.
		/// </summary>
		private void EnumMembers(Type type, TreeNodeCollection nodes) {
			Type[] types = type.GetInterfaces();
			TreeNode node = new TreeNode( String.Format("Members ({0})", type.Name));
			nodes.Add(node);
			MemberInfo[] members = type.GetMembers();
			foreach (MemberInfo m in members) {
				switch (m.MemberType) {
				case MemberTypes.Method:
					node.Nodes.Add(new TreeNode(String.Format("M: {0}", m.Name)));
					break;

				case MemberTypes.Property:
					node.Nodes.Add(new TreeNode(String.Format("P: {0}", m.Name)));
					break;

				default: 
					break;
				}
			}
		}


		/// <summary>
		/// Disposes the components container only when called with disposing true, then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Only itmRefresh has a Click handler attached here. The icons are added in a fixed order,
		/// so their positions must match the image indexes used by the tree code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareInfo));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.itmClose = new System.Windows.Forms.MenuItem();
			this.itmRefresh = new System.Windows.Forms.MenuItem();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.itmRefresh);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "";
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.itmClose);
			this.menuItem2.Text = "File";
			// 
			// itmClose
			// 
			this.itmClose.Text = "Close";
			// 
			// itmRefresh
			// 
			this.itmRefresh.Text = "Refresh!";
			this.itmRefresh.Click += new System.EventHandler(this.itmRefresh_Click);
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 25);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(318, 190);
			this.treeView1.TabIndex = 0;
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
			// 
			// HardwareInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(318, 215);
			this.Controls.Add(this.treeView1);
			this.Menu = this.mainMenu1;
			this.Name = "HardwareInfo";
			this.Text = "Hardware Info";
			this.ResumeLayout(false);
		}
	}
}
