/*
 * Holds a plain text message as the extra information for a camera event. The same text serves as
 * both the short and the long description.
 */
using System;

namespace Mivolor.VMS
{
    /// <summary>
    /// Наследник класса <see cref="CameraEventInfo"/> для фиксации
    /// текстовых событий.
    /// </summary>
    [Serializable]
    public class TextEventInfo : CameraEventInfo
    {
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            // A null value is stored as an empty string, so Text and both descriptions are never
            // null.
            set { _text = value ?? string.Empty; }
        }


        public TextEventInfo()
        {        
        }

        public TextEventInfo(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The base constructor throws ArgumentNullException when info is null.
        /// </summary>
        public TextEventInfo(TextEventInfo info)
            : base(info)
        {
            if (info == null)
                throw new ArgumentNullException();

            Text = info.Text;
        }


        public override object Clone()
        {
            return new TextEventInfo(this);
        }

        public override string GetShortUserDescription()
        {
            return this.Text;
        }

        public override string GetLongUserDescription()
        {
            return this.Text;
        }

        public override string GetCsvDescription()
        {
            // For the text "Door open", the CSV description is "Text=Door open".
            return "Text=" + this.Text;
        }
    }
}
