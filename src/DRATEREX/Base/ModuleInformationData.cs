/*
 * Base for serializable module settings: enable flag, versions, fetch arguments, and a key each
 * subclass supplies.
 */
using System;

namespace DRATEREX.Base {
    [Serializable]
    public abstract class ModuleInformationData {
        public bool enabled;
        public string version;
        public string apiVersion;
        public string[] dataFetchingArguments;

        public abstract string ModuleKey { get; }
    }
}
