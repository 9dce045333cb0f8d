/*
 * Passes user messages through one static event; when no handler is attached, the null-conditional
 * call drops the message. Handlers run on the caller's thread, and an exception thrown by a
 * handler reaches the code that raised the message.
 */
using System;

namespace ZentaLor.Messaging
{
    /// <summary>
    /// Errors and exceptions reported to the user: the calling program's window shows what the
    /// event carries (code, text, exception or null).
    /// </summary>
    public static class MessageViewer
    {
        public static event Action<string, string, Exception> MessageRaised;

        public static void RaiseError(string code, string text)
        {
            // The exception argument is null, which lets a handler tell an error from an
            // exception.
            MessageRaised?.Invoke(code, text, null);
        }

        public static void RaiseException(string code, string text, Exception exception)
        {
            MessageRaised?.Invoke(code, text, exception);
        }
    }

    public static class Msg
    {
        public const string FormuleInterpretationError = "La formule de quantité est incorrecte.";
        public const string ArticleDontAcceptVracQte = "Cet article n'accepte pas de quantité fractionnée.";
        public const string MaxQte = "La quantité dépasse le maximum autorisé.";
        public const string StockOut = "Stock insuffisant.";
        public const string StockDisabled = "Le stock de cet article est désactivé.";
        public const string OnlyQteUniteAccepted = "Ce type de prix n'accepte que des unités.";
        public const string ErrorOnLoadingView = "Erreur lors du chargement des données.";
    }
}
