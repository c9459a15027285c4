/*
 * Carries the outcome of a run back to the caller: a message, which set assigns on its own, and a
 * separate string of numbers.
 */
namespace EnovaDoKspXml.Forms
{
    public class result
    {
        private string message;
        private string listofnumbers;
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
        public string ListOfNumbers
        {
            get { return this.listofnumbers; }
            set { this.listofnumbers = value; }
        }
        public void set(string message)
        {
            Message = message;
        }
    }
}
