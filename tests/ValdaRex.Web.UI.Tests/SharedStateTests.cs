/*
 * Tests the shared state of SharedStateWebControl. This is a bag of typed items that Save writes
 * as JSON into a hidden field and that Load reads back, converting types. StateControl adds three
 * items and exposes the protected bag, field, init and measuring members. Initialize runs OnInit,
 * which the tests call before touching Field or ClientMemberName. The last test checks that
 * MeasureWrappedString picks the narrower of the two-line splits.
 */
using System;
using System.Drawing;
using Xunit;

namespace ValdaRex.Web.UI.Tests
{
    public class SharedStateTests
    {
        /// <summary>
        /// A control with a string, an int and a bool item, opening its protected members.
        /// </summary>
        private class StateControl : SharedStateWebControl
        {
            public StateControl()
            {
                // The items are saved in the order they are added here, so this order is the order
                // of keys in the JSON that SaveWritesEveryItemIntoTheHiddenFieldAsJson expects.
                this.SharedState.Add(new SharedStateItem("Name", typeof(string), "Paste"));
                this.SharedState.Add(new SharedStateItem("Count", typeof(int), 3));
                this.SharedState.Add(new SharedStateItem("On", typeof(bool), true));
            }

            public SharedStateBag Bag
            {
                get { return this.SharedState; }
                set { this.SharedState = value; }
            }

            public SharedStateHiddenField Field
            {
                // The hidden field is found by the ID the bag gives it. FindControl yields null
                // when no field was created, as with EnableSharedState off.
                get { return (SharedStateHiddenField)this.FindControl(this.SharedState.SharedStateFieldID); }
            }

            public void Initialize()
            {
                this.OnInit(EventArgs.Empty);
            }

            public Size Measure(string text, bool wrapped)
            {
                Font font = new Font("Arial", 8);
                return wrapped ? this.MeasureWrappedString(text, font) : this.MeasureString(text, font);
            }
        }

        [Fact]
        public void SaveWritesEveryItemIntoTheHiddenFieldAsJson()
        {
            StateControl control = new StateControl { ID = "SaveButton" };
            control.Initialize();
            control.Bag["Count"].Value = 4;

            control.Bag.Save();

            // Every item is written, including the unchanged Name and On, and Count carries its
            // updated value 4.
            Assert.Equal("{\"Name\":\"Paste\",\"Count\":4,\"On\":true}", control.Field.Value);
        }

        [Fact]
        public void LoadSetsTheItemsFromThePostedValueConvertingTypes()
        {
            StateControl control = new StateControl();
            control.Initialize();

            // The strings "7" and "false" are converted to the items' int and bool types, and the
            // unknown key "Other" does not make Load fail.
            control.Field.Value = "{\"Name\":\"Cut\",\"Count\":\"7\",\"On\":\"false\",\"Other\":1}";
            control.Bag.Load();
            Assert.Equal("Cut", control.Bag["Name"].Value);
            Assert.Equal(7, control.Bag["Count"].Value);
            Assert.Equal(false, control.Bag["On"].Value);

            control.Field.Value = "{\"On\":\"true\"}";
            control.Bag.Load();
            Assert.Equal(true, control.Bag["On"].Value);
            control.Field.Value = "{\"On\":false}";
            control.Bag.Load();
            control.Field.Value = "{\"On\":true}";
            control.Bag.Load();
            Assert.Equal(true, control.Bag["On"].Value);
            // Name stays "Cut" across these loads, so keys missing from the posted JSON leave
            // their items unchanged.
            Assert.Equal("Cut", control.Bag["Name"].Value);
        }

        [Fact]
        public void LoadWithoutAFieldOrAValueLeavesTheItems()
        {
            StateControl control = new StateControl { EnableSharedState = false };
            control.Initialize();
            control.Bag.Load();
            control.Bag.Save();
            // With shared state disabled no hidden field exists, and Load and Save still return
            // without throwing.
            Assert.Null(control.Field);

            control = new StateControl();
            control.Initialize();
            // A field with no posted value leaves every item at its constructor value.
            control.Bag.Load();
            Assert.Equal("Paste", control.Bag["Name"].Value);
            Assert.Equal(3, control.Bag["Count"].Value);
        }

        [Fact]
        public void ItemsDefaultAndConvertTheirValues()
        {
            Assert.Equal(0, new SharedStateItem("Count", typeof(int)).Value);
            // A missing value gives the type's default, so a null given for a bool becomes false.
            Assert.Equal(false, new SharedStateItem("On", typeof(bool), null).Value);
            Assert.Null(new SharedStateItem(typeof(string)).Value);
            Assert.Equal(string.Empty, new SharedStateItem(typeof(string)).Key);
            Assert.Equal(12, new SharedStateItem("Count", typeof(int), "12").Value);
            // Values are converted to the item's type both ways: "12" becomes 12, and 5 becomes
            // "5".
            Assert.Equal("5", new SharedStateItem("Name", typeof(string), 5).Value);

            Assert.Throws<ArgumentNullException>(() => new SharedStateItem("Count", null, 1));
            // A value that cannot be converted throws FormatException when the item is built.
            Assert.Throws<FormatException>(() => new SharedStateItem("Count", typeof(int), "many"));
        }

        [Fact]
        public void InitNamesTheClientMemberAfterTheID()
        {
            StateControl control = new StateControl { ID = "SaveButton" };
            control.Initialize();
            // "SaveButton" becomes "_saveButton": an underscore plus the ID with its first letter
            // lowercased.
            Assert.Equal("_saveButton", control.ClientMemberName);

            control = new StateControl { ID = "SaveButton", ClientMemberName = "save" };
            control.Initialize();
            Assert.Equal("save", control.ClientMemberName);

            control = new StateControl();
            control.Initialize();
            // Without an ID, the client member name is an empty string rather than just an
            // underscore.
            Assert.Equal(string.Empty, control.ClientMemberName);
        }

        [Fact]
        public void SharedStateTakesOnlyABagOfItsOwnControl()
        {
            StateControl control = new StateControl();
            // A bag belonging to another control is rejected.
            Assert.Throws<ArgumentException>(() => control.Bag = new StateControl().Bag);

            control.Bag = null;
            // Assigning null leaves the control with a bag whose Parent is the control itself.
            Assert.Same(control, control.Bag.Parent);
        }

        [Fact]
        public void MeasureWrappedStringPicksTheNarrowestTwoLineSplit()
        {
            StateControl control = new StateControl();
            string newLine = Environment.NewLine;

            int first = control.Measure("Paste" + newLine + "Special Item", false).Width;
            int second = control.Measure("Paste Special" + newLine + "Item", false).Width;
            Size wrapped = control.Measure("Paste Special Item", true);

            Assert.Equal(Math.Min(first, second), wrapped.Width);
            Assert.True(wrapped.Width < control.Measure("Paste Special Item", false).Width);
            // Text without a space measures the same wrapped or not, because there is nowhere to
            // split it.
            Assert.Equal(control.Measure("Paste", false), control.Measure("Paste", true));
        }
    }
}
