// Added to every chat page: turning the wheel up at the top of the page asks for older messages
// through the page's own loadOlderMessages().
window.addEventListener('wheel', function (e) {
    if (e.deltaY < 0 && window.scrollY === 0 && typeof loadOlderMessages === 'function') {
        loadOlderMessages();
    }
});
