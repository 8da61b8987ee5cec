// Names under which the files use types that stand elsewhere.
global using IParameterExecutor = DALVAVEX.Maine.Licensing.IParameterizedAction;
