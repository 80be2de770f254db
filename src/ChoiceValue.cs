/*
 * Holds one choice's id, enabled flag and label value; internal setters let only code in the same
 * assembly fill it, while other callers see read-only getters.
 */
using System;

namespace Common
{
    public class ChoiceValue
    {
        private String id;
        private Boolean enabledChoice;
        private LabelValue value;

        /// <summary>
        /// A new instance has an empty id, is disabled, and has a null LabelValue until Value is
        /// set.
        /// </summary>
        public ChoiceValue()
        {
            this.id = String.Empty;
            this.enabledChoice = false;
        }

        internal Boolean EnabledChoice { set { this.enabledChoice = value; } }

        public Boolean IsEnabledChoice { get { return this.enabledChoice; } }

        internal String Id { set { this.id = value; } }

        public String ChoiceId { get { return this.id; } }

        internal LabelValue Value { set { this.value = value; } }

        public LabelValue ChoiceLabelValue { get { return this.value; } }
    }
}
