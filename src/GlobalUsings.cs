// The classes of namespace SOLMERENRoster (CommandHistory.cs, CostGraph, ServiceLocator, ...) serve the global code too.
global using SOLMERENRoster;
