/*
 * Exception type with no message or fields, raised and caught purely by type.
 */
namespace SolteVan.Exceptions {

    public class NoAudioStreamUrlFound : VideositesException {

        public NoAudioStreamUrlFound() { }

    }

}
