/*
 * Turns plain numbers into contact ids and back, and turns the chat markers for bold, italic,
 * strikethrough, underline and monospace into HTML or into marked-up text.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Consumer.Common.Formatting
{
    public class WhatsAppFormatting : ITextFormatting
    {
        private const string CONTACT_SUFFIX = "@c.us";

        // Metodos
        public string ToContact(string text)
        {
            return "55" + text + CONTACT_SUFFIX;
        }

        public string RemoveContactSuffix(string contact)
        {
            return contact.Replace(CONTACT_SUFFIX, "");
        }

        public string ToHtml(string text)
        {
            // Runs five passes in order: bold, italic, strike, underline, monospace. Each pass
            // needs a non-space right after the opening marker and a closing marker on the same
            // line with no marker inside. So *hi* _there_ gives <b>hi</b> <i>there</i>, while *
            // hi* is left alone, and *_x_* becomes <b><i>x</i></b>.
            return Regex.Replace(
                        Regex.Replace(
                            Regex.Replace(
                                Regex.Replace(
                                    Regex.Replace(
                                            text,
                                            @"(?:\*)(?:(?!\s))((?:(?!\*|\n).)+)(?:\*)",
                                            "<b>$1</b>"
                                    ),
                                    @"(?:_)(?:(?!\s))((?:(?!\n|_).)+)(?:_)",
                                    "<i>$1</i>"
                                ),
                                @"(?:~)(?:(?!\s))((?:(?!\n|~).)+)(?:~)",
                                "<s>$1</s>"
                            ),
                            @"(?:--)(?:(?!\s))((?:(?!\n|--).)+)(?:--)",
                            "<u>$1</u>"
                        ),
                        @"(?:```)(?:(?!\s))((?:(?!\n|```).)+)(?:```)",
                        "<tt>$1</tt>"
                    );
        }

        public string ToBold(string boldContent)
        {
            return (new StringBuilder("*" + boldContent + "*").ToString());
        }

        public string ToBold(string boldContent, string[] others)
        {
            var retorno = new StringBuilder("*" + boldContent + "*");
            // Each extra word follows after one space: Total with 10 and items gives *Total* 10
            // items.
            foreach (var v in others)
            {
                retorno.Append(" " + v);
            }

            return (retorno.ToString());
        }

        public string ToItalic(string content)
        {
            return (new StringBuilder("_" + content + "_").ToString());
        }

        public string ToMonospaceEscaped(string content)
        {
            // Every backtick has a backslash in front of it, so ToHtml never finds three backticks
            // in a row here.
            return (new StringBuilder("\\`\\`\\`" + content + "\\`\\`\\`").ToString());
        }
    }
}
