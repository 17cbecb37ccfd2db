/*
 * Dispatches a feedback query to a handler registered for the query's exact runtime type and
 * returns the handler's result cast to the response type.
 */
using System;
using System.Collections.Generic;

using ZALDERIX.UX;

namespace ZALDERIX.UX.Dialog;

public sealed class DialogContext
{
    private readonly Dictionary<Type, Func<IFeedbackQuery, object>> _postCallbacks = [];

    public TResponse Post<TResponse>(IFeedbackQuery<TResponse> query)
    {
        if (query == null)
            throw new ArgumentNullException(nameof(query));

        // The lookup uses the runtime type, so a query that is a subclass of a registered TQuery
        // finds no handler.
        if (_postCallbacks.TryGetValue(query.GetType(), out Func<IFeedbackQuery, object>? callback))
        {
            return (TResponse)callback(query);
        }

        throw new Exception($"Post handler was not registered for type '{query.GetType()}'.");
    }

    public void RegisterPostHandler<TQuery, TResponse>(Func<TQuery, TResponse> callback)
        where TQuery : IFeedbackQuery<TResponse>
    {
        // Dictionary.Add throws if a handler is already registered for the same TQuery type. The
        // wrapper casts back to TQuery before calling the callback.
        _postCallbacks.Add(typeof(TQuery), (q) => callback((TQuery)q));
    }

    public void UnregisterAll()
    {
        ((IDictionary<Type, Func<IFeedbackQuery, object>>)_postCallbacks).Clear();
    }
}
