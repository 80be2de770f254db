/*
 * Keeps a single shared, eagerly built index of choice values loaded by
 * CommonObjectParser.ParseChoiceValues and answers lookups by choice id, by group id and by label
 * value. Construction adds a map keyed by each choice's ValueAsString and throws if two choices
 * share a value, so a duplicate aborts creation of the instance. Every lookup miss throws the
 * exception built by LocksmithValueException.CreateAndProcessValueException. The one exception is
 * ChoiceById for the id "ChoiceSymantec", which returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.Configuration;

namespace Common
{
    public sealed class ChoiceManager
    {
        /// <summary>
        /// Built during type initialization, so an exception from InitChoiceData surfaces as a
        /// TypeInitializationException when Instance is first accessed.
        /// </summary>
        private static readonly ChoiceManager singletonInstance = new ChoiceManager();
        private const String UnknownChoiceIdError = "Choice id {0} not found.";
        private const String UnknownChoiceValueError = "Choice value {0} not found in choice id: {1}";
        private const String InvalidChoiceValueError = "Choice value {0} not found.";

        /// <summary>
        /// Maps a single choice id to its value.
        /// </summary>
        private Dictionary<String, ChoiceValue> choiceItemById;
        private Dictionary<String, ChoiceValue> choiceItemByValue;
        /// <summary>
        /// Maps a group id to the ordered list of choices it offers.
        /// </summary>
        private Dictionary<String, List<ChoiceValue>> choicesById;

        public static ChoiceManager Instance
        {
            get
            {
                return singletonInstance;
            }
        }

        private ChoiceManager()
        {
            InitChoiceData();
        }

        void InitChoiceData()
        {
            choiceItemById = new Dictionary<string, ChoiceValue>();
            choiceItemByValue = new Dictionary<String, ChoiceValue>();
            choicesById = new Dictionary<String, List<ChoiceValue>>();

            // The out arguments replace the two maps created above; only choiceItemByValue keeps
            // its fresh instance and is filled by the loop below.
            CommonObjectParser.ParseChoiceValues(out choiceItemById, out choicesById);

            foreach (KeyValuePair<String, ChoiceValue> item in choiceItemById)
            {
                // validate no dups
                if (!choiceItemByValue.ContainsKey(item.Value.ChoiceLabelValue.ValueAsString()))
                {
                    choiceItemByValue.Add(item.Value.ChoiceLabelValue.ValueAsString(), item.Value);
                }
                else
                {
                    String message = String.Format("Non-Unique value in choices: {0}", item.Value.ChoiceLabelValue.ValueAsString());
                    throw LocksmithValueException.CreateAndProcessValueException(message);
                }
            }
        }

        /// <summary>
        /// An unknown group id throws from GetChoicesById before any value is compared; within the
        /// group, the first choice whose value string matches exactly (case-sensitive) is returned.
        /// </summary>
        public ChoiceValue GetChoiceByIdValue(String id, String val)
        {
            ReadOnlyCollection<ChoiceValue> options = this.GetChoicesById(id);

            ChoiceValue retVal = null;

            foreach (ChoiceValue opt in options)
            {
                if (opt.ChoiceLabelValue.ValueAsString().Equals(val))
                {
                    retVal = opt;
                    break;
                }
            }
            if (retVal == null)
            {
                String message = String.Format(UnknownChoiceValueError, val, id);

                throw LocksmithValueException.CreateAndProcessValueException(message);
            }
            return retVal;
        }

        public ReadOnlyCollection<ChoiceValue> GetChoicesById(String id)
        {
            List<ChoiceValue> outputValues;

            bool found = choicesById.TryGetValue(id, out outputValues);

            if (found)
            {
                // The wrapper blocks callers from changing the stored list but does not copy it.
                return new ReadOnlyCollection<ChoiceValue>(outputValues);
            }
            else
            {
                String message = String.Format("GetChoicesById: Choice id {0} not found.", id);

                throw LocksmithValueException.CreateAndProcessValueException(message);
            }
        }

        public ChoiceValue ChoiceById(String id)
        {
            ChoiceValue ci;

            bool found = choiceItemById.TryGetValue(id, out ci);
            
            // For "ChoiceSymantec", a miss returns null instead of throwing, so callers must
            // handle a null result for that id.
            if (!found && id != "ChoiceSymantec") 
            {
                String message = String.Format("ChoiceById: Choice id {0} not found.", id);

                throw LocksmithValueException.CreateAndProcessValueException(message);
            }
            return ci;
        }

        public ChoiceValue ChoiceByValue(String value)
        {
            ChoiceValue ci;

            bool found = choiceItemByValue.TryGetValue(value, out ci);

            if (!found)
            {
                String message = String.Format(InvalidChoiceValueError, value);

                throw LocksmithValueException.CreateAndProcessValueException(message);
            }
            return ci;
        }

        public string ChoiceIdByValue(String value)
        {
            // Throws when the value is unknown, so this never returns null.
            ChoiceValue ci = ChoiceByValue(value);

            return ci.ChoiceId;
        }
    }
}
