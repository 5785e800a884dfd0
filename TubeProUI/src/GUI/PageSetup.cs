/*
 * Page layout settings kept as named properties: the constructor registers the margin,
 * page-numbering and watermark entries with their defaults, and the margin accessors convert those
 * string values to and from integers. Persistence in this class goes through BaseProperties alone,
 * so the crop fields inherited from BaseObject are not written by it.
 */
using System;
using System.Drawing;
using System.IO;

namespace GUI
{
    public class PageSetup : BaseObject
    {
        public int IndexKey;
        public string rtfHeader = "";
        public string rtfFooter = "";


        public PageSetup()
        {
            BaseProperties.AddCustomProperty("General", CustomProperty.PropertyType.Category);
            BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Number).Reserved = true;

            BaseProperties.AddCustomProperty("Settings", CustomProperty.PropertyType.Category).Reserved = true;
            CustomProperty p1 = BaseProperties.AddCustomProperty("Left Margin", CustomProperty.PropertyType.Number);
            // Defaults are stored as decimal strings because property values are strings; the
            // margin accessors below convert them back.
            p1.Value = Convert.ToString(354);
            p1.Reserved = true;
            CustomProperty p2 = BaseProperties.AddCustomProperty("Right Margin", CustomProperty.PropertyType.Number);
            p2.Value = Convert.ToString(177);
            p2.Reserved = true;

            CustomProperty p3 = BaseProperties.AddCustomProperty("Top Margin", CustomProperty.PropertyType.Number);
            p3.Value = Convert.ToString(236);
            p3.Reserved = true;
            CustomProperty p4 = BaseProperties.AddCustomProperty("Bottom Margin", CustomProperty.PropertyType.Number);
            p4.Value = Convert.ToString(236);
            p4.Reserved = true;


            BaseProperties.AddCustomProperty("Page Numbering", CustomProperty.PropertyType.Category).Reserved = true;
            // List properties keep their choices as a semicolon-separated string in ListValues,
            // with Value set to one of them as the default.
            CustomProperty p5 = BaseProperties.AddCustomProperty("Location", CustomProperty.PropertyType.List);
            p5.Reserved = true;
            p5.ListValues = "None;Top;Bottom";
            p5.Value = "None";
            CustomProperty p6 = BaseProperties.AddCustomProperty("Horizontal Alignment", CustomProperty.PropertyType.List);
            p6.Reserved = true;
            p6.ListValues = "Left;Center;Right";
            p6.Value = "Center";
            CustomProperty p7 = BaseProperties.AddCustomProperty("Vertical Alignment", CustomProperty.PropertyType.List);
            p7.Reserved = true;
            p7.ListValues = "Top;Middle;Bottom";
            p7.Value = "Bottom";
            CustomProperty p8 = BaseProperties.AddCustomProperty("Numbering Code", CustomProperty.PropertyType.Text);
            p8.Reserved = true;
            // The numbering code is stored as plain text; nothing in this class replaces the
            // &[Page] and &[Pages] tokens.
            p8.Value = "&[Page] of &[Pages]";
#pragma warning disable CA1416
            // Silences the platform-compatibility analyzer warning around this call only.
            CustomProperty p9 = BaseProperties.AddCustomProperty("Numbering Font", CustomProperty.PropertyType.Font);
#pragma warning restore CA1416
            p9.Reserved = true;
            p9.Caption = "Font";

            
            BaseProperties.AddCustomProperty("Watermark", CustomProperty.PropertyType.Category).Reserved = true;
            // Unlike the settings and numbering entries, the watermark entries are not marked
            // Reserved.
            CustomProperty p10 = BaseProperties.AddCustomProperty("Watermark Type", CustomProperty.PropertyType.List);
            p10.Caption = "Type";
            p10.ListValues = "None;Text;Image";
            p10.Value = "None";
            CustomProperty p11 = BaseProperties.AddCustomProperty("Watermark Text", CustomProperty.PropertyType.Text);
            // The text and font entries name "Watermark Type" with the value "Text" as their
            // visibility evaluation pair, and the image entry uses "Image".
            p11.VisibleEvaluationProperty = "Watermark Type";
            p11.VisibleEvaluationValue = "Text";
            p11.Caption = "Text";
#pragma warning disable CA1416
            CustomProperty p12 = BaseProperties.AddCustomProperty("Watermark Font", CustomProperty.PropertyType.Font);
#pragma warning restore CA1416
            p12.VisibleEvaluationProperty = "Watermark Type";
            p12.VisibleEvaluationValue = "Text";
            p12.Caption = "Font";
#pragma warning disable CA1416
            CustomProperty p13 = BaseProperties.AddCustomProperty("Watermark Image", CustomProperty.PropertyType.Filename);
#pragma warning restore CA1416
            p13.VisibleEvaluationProperty = "Watermark Type";
            p13.VisibleEvaluationValue = "Image";
            p13.Caption = "Image";
            // For this Filename property ListValues holds a file-dialog filter string, a
            // description then "|" and semicolon-separated patterns, not list choices.
            p13.ListValues = "All picture files|*.PNG;*.BMP;*.JPG;*.JPEG;*.GIF;*.WMF";
            // Transparency gets no default Value here.
            CustomProperty p14 = BaseProperties.AddCustomProperty("Watermark Transparency", CustomProperty.PropertyType.Number);
            p14.Caption = "Transparency";
            CustomProperty p16 = BaseProperties.AddCustomProperty("Watermark Location", CustomProperty.PropertyType.List);
            p16.Caption = "Location";
            p16.ListValues = "Behind Text;Above Text";
            p16.Value = "Behind Text";
            CustomProperty p17 = BaseProperties.AddCustomProperty("Watermark Rotation", CustomProperty.PropertyType.List);
            p17.Caption = "Orientation";
            p17.Value = "Diagonal";
            p17.ListValues = "Diagonal;Vertical;Horizontal";

        }

        /// <summary>
        /// Each margin accessor parses the stored string with Convert.ToInt32: a null value reads
        /// as 0, and non-numeric text throws FormatException. With the defaults, LeftMargin returns
        /// 354.
        /// </summary>
        public int LeftMargin
        {
            get
            {
                return Convert.ToInt32(BaseProperties.CustomProperty("Left Margin", true).Value);
            }
            set
            {
                BaseProperties.CustomProperty("Left Margin", true).Value = Convert.ToString(value);
            }
        }

        public int RightMargin
        {
            get
            {
                return Convert.ToInt32(BaseProperties.CustomProperty("Right Margin", true).Value);
            }
            set
            {
                BaseProperties.CustomProperty("Right Margin", true).Value = Convert.ToString(value);
            }
        }

        public int TopMargin
        {
            get
            {
                return Convert.ToInt32(BaseProperties.CustomProperty("Top Margin", true).Value);
            }
            set
            {
                BaseProperties.CustomProperty("Top Margin", true).Value = Convert.ToString(value);
            }
        }
        public int BottomMargin
        {
            get
            {
                return Convert.ToInt32(BaseProperties.CustomProperty("Bottom Margin", true).Value);
            }
            set
            {
                BaseProperties.CustomProperty("Bottom Margin", true).Value = Convert.ToString(value);
            }
        }

        /// <summary>
        /// Writes only the property set. It hides the base WriteToFile(BinaryWriter) rather than
        /// overriding it, so it runs only when called through a PageSetup reference, not from
        /// BaseObject.WriteToFile(string).
        /// </summary>
        public void WriteToFile(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
        }
        /// <summary>
        /// Mirrors WriteToFile and likewise hides the base method, so
        /// BaseObject.ReadFromFile(string) does not reach it.
        /// </summary>
        public new void ReadFromFile(BinaryReader file)
        {
            BaseProperties.ReadFromFile(file);
        }
    }
}
