/*
 * One parser action for a symbol. Action and AzureAction start equal; only their public setters
 * can later make them differ.
 */
namespace SelsaRen.Common.GrammarParser
{
    public class LRStateAction
    {
        public LRStateAction(Symbol symbol, LRAction action, int value)
        {
            this.Symbol = symbol;
            this.Action = this.AzureAction = action;
            this.Value = value;
        }

        public LRAction Action { get; set; }
        public LRAction AzureAction { get; set; }

        public Symbol Symbol { get; private set; }

        public int Value { get; private set; }
    }
}
